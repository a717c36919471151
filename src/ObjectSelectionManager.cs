/*
 * A global flag other code can set to block object selection.
 */
namespace ZNT.LevelEditor
{
    public static class ObjectSelectionManager
    {
        public static bool PreventSelection;
    }
}
