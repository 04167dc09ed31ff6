/*
 * Declares a UI part that can be shown and hidden.
 */
namespace meUI {

    public interface IProperty {
        void Show();
        void Hide();
    }
}
