namespace TorvoTro.Areas.HelpPage
{
    // The direction of the sample
    public enum SampleDirection
    {
        /// <summary>
        /// Request is member zero, so an unset SampleDirection equals Request.
        /// </summary>
        Request,
        Response
    }
}
