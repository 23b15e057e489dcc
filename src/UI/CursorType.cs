/*
 * The four cursor kinds; Game gives each one its own normal texture.
 */
namespace Scripts.UI
{
    public enum CursorType
    {
        Normal,
        Click,
        Drag,
        Invisible
    }
}
