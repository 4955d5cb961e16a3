namespace TaskChanger
{
    /// <summary>
    /// Returns the bounds (in pixels) of the screen the host window is on.
    /// </summary>
    public delegate System.Drawing.Rectangle ScreenBoundsDelegate();
}
