/*
 * Gives UI panels Show and Hide methods that toggle a root object; the MonoBehaviour variant also
 * toggles the shared popup back panel.
 */
namespace meUI {

    using UnityEngine;
  
    public abstract class UIProperty : IProperty {

        public GameObject root;
        public virtual void Show() {
            root.SetActive(true);
        }

        public virtual void Hide() {
            root.SetActive(false);
        }
    }



    public abstract class UIMonoProperty : MonoBehaviour, IProperty {

        #region IProperty implementation

        public GameObject root;

        public virtual void Show() {
            UIRoot.root.popups.backPanel.SetActive(true);
            root.SetActive(true);
        }

        public virtual void Hide() {
            // Hiding any such panel turns the shared back panel off, even if another panel is
            // still shown.
            UIRoot.root.popups.backPanel.SetActive(false);
            root.SetActive(false);
        }

        #endregion





    }


}
