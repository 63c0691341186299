using System.Collections.Generic;
using System.Net;

namespace GalveNex.Models.ViewModels
{
    /// <summary>
    /// Content types API sends as Content-Type and Accept; NONE leaves the header unset.
    /// </summary>
    public enum ContentType
    {
        NONE,
        XML,
        JSON,
        Json,
        APPLICATIONJSON,
        FORMDATA,
        IMAGEPNG,
        PDF,
        ZPL,
        URLENCODED,
        CUSTOM
    }

    public enum EncodingType
    {
        ASCII,
        UFT8
    }

    /// <summary>
    /// One HTTP request for GalveNex.Common.Connections.API.
    /// </summary>
    public class APIRequestVM
    {
        public string RequestURL { get; set; }
        public ContentType ContentType { get; set; }
        public string CustomContentType { get; set; }
        public ContentType AcceptContentType { get; set; }
        public string CustomAcceptContentType { get; set; }
        public string UserAgent { get; set; }
        public ICredentials Credentials { get; set; }
        public bool PreAuthenticate { get; set; }
        public bool AllowRedirect { get; set; } = true;
        public Dictionary<string, string> Headers { get; set; } = new Dictionary<string, string>();
        public string Message { get; set; }
        public EncodingType Encoding { get; set; }
        /// <summary>
        /// Milliseconds; zero keeps the request's default.
        /// </summary>
        public int Timeout { get; set; }
        /// <summary>
        /// When set, APIGet writes the response to this file and returns the path.
        /// </summary>
        public string ExportPath { get; set; }
    }
}
