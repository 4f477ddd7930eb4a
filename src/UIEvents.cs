using SixMap;

public class UIEvents
{
    /// <summary>
    /// A piece is being dragged.
    /// </summary>
    public static bool bo_move = false;
    public static RandomHex UICtrl;
}
