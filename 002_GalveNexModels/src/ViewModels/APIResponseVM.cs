/*
 * Response text of an HTTP call together with its headers.
 */
using System.Net;

namespace GalveNex.Models.ViewModels
{
    public class APIResponseVM
    {
        public WebHeaderCollection Headers { get; set; }
        public string Response { get; set; }
    }
}
