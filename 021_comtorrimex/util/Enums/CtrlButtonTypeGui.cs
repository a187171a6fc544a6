namespace com.torrimex.util
{
    /// <summary>
    /// CtrlButtonTypeGui values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum CtrlButtonTypeGui
    {
        Hyper = 0,
        Image = 1,
        BUTTON_GRAPHIC = 2,
        Flat = 3,
        IMAGE = Image,
        PICTURE = 4,
        PICTUREANDTEXT = 5,
        Push = 6,
        Link = 7,
        PUSH_BUTTON = 8,
        HYPER_TEXT = 9,
        FROM_IMAGE = 10,
        CTR_BUTTON_TYPE_GUI_TEXT = 11,
        BUTTON_AND_IMAGE = 12,
        IMAGE_TEXT = 13,
        Local = 14,
        BTN_SUFFIX = 15,
        BTN_IMAGE = 16,
        PUSH_BUTTON_TYPE = 17,
        BROWSER_TYPE = 18,
        BUTTON_TYPE = 19,
        Hypertext = HYPER_TEXT,
    }
}
