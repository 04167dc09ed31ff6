/*
 * A property attribute holding one optional string, atlasAssetField, which the constructor stores
 * unchanged.
 */
namespace Spine.Unity {
	public class SpineAtlasRegion : UnityEngine.PropertyAttribute {
		public string atlasAssetField;

		public SpineAtlasRegion (string atlasAssetField = "") {
			this.atlasAssetField = atlasAssetField;
		}
	}
}
