namespace NorraLio.Popup
{
    /// <summary>
    /// The results a popup's PopupAction buttons send (an outside tap sends -1).
    /// </summary>
    public enum PopupOptions
    {
        YES = 1,
        NO = 2,
        CANCEL = 3
    }
}
