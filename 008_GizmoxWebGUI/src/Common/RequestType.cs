namespace Gizmox.WebGUI.Common
{
    /// <summary>
    /// The kinds of request the router hands to a handler.
    /// </summary>
    public enum RequestType
    {
        /// <summary>A form's page.</summary>
        File,
        /// <summary>The exchange with a shown page (an entry, or an update when posted back).</summary>
        Handshake,
        /// <summary>A redirect.</summary>
        Redirect,
        /// <summary>A client request.</summary>
        Request,
        /// <summary>A client event.</summary>
        Event,
        SilverlightPreload,
        SilverlightManifest,
        Image,
        Icon,
        Data,
        LocalizedStrings,
        Type,
        Skin
    }
}
