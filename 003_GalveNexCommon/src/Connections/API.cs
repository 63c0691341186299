/*
 * Sends HTTP requests described by an APIRequestVM through HttpWebRequest and returns what the
 * server sent back. Each verb method starts from CreateBasicWebRequest, which sets the URL, user
 * agent, content and accept types, credentials, redirect choice and extra headers. The method then
 * sets its own verb, writes any body, and reads the reply as text. The GET methods can instead
 * copy the reply into a file at ExportPath and return that path, and APIGetWithHeaders also hands
 * back the response headers. A WebException that carries an error response is mostly turned into a
 * plain Exception whose message is the server's reply body, so callers see the server's error
 * text.
 */
namespace GalveNex.Common.Connections
{
    public class API : APIConnection
    {
        /// <summary>
        /// Returns the reply body as text. When ExportPath is set, it instead returns the path of a
        /// file holding the raw reply bytes, copied in 4096-byte chunks, so binary content such as
        /// a PDF never passes through text decoding.
        /// </summary>
        public string APIGet(Models.ViewModels.APIRequestVM vm)
        {
            var request = CreateBasicWebRequest(vm);

            request.Method = "GET";
            System.IO.Stream srm = null;
            System.IO.StreamReader srd;
            
            string retval = "";
            try
            {
                // The using disposes the response even when reading or exporting throws; the
                // explicit Close calls further down only end the streams sooner on success.
                using var t = request.GetResponse();
                srm = t.GetResponseStream();

                srd = new System.IO.StreamReader(srm);

                // A null ExportPath counts as empty, so the default result is the body as an
                // in-memory string.
                if ((vm.ExportPath ?? "").Length == 0)
                {
                    retval = srd.ReadToEnd();
                }
                else
                {
                    using System.IO.FileStream fs = System.IO.File.Create(vm.ExportPath);

                    //Read out the response directly into a filestream so that we can export it correctly!
                    byte[] buffer = new byte[4096];
                    int count = 0;
                    // Read returns 0 only at the end of the stream, which ends the loop. Writing
                    // only count bytes keeps a short final chunk, say 100 of 4096, from carrying
                    // leftover bytes from the previous pass.
                    while (0 < (count = t.GetResponseStream().Read(buffer, 0, buffer.Length)))
                    {
                        fs.Write(buffer, 0, count);
                    }
                    fs.Close();
                    // When exporting, the caller gets the file path in place of the content.
                    retval = vm.ExportPath;
                }
                srd.Close();
                
                srm.Close();
                t.Close();
            }
            catch (System.Net.WebException exc)
            {
                // A Response on the exception means the server answered with an error status. A
                // non-empty body becomes the message of a new Exception, while an empty body, or
                // no response at all, as with a timeout or a refused connection, rethrows the
                // WebException.
                if (exc.Response != null)
                {
                    srm = exc.Response.GetResponseStream();
                    srd = new System.IO.StreamReader(srm);
                    retval = srd.ReadToEnd();
                    exc.Response.Close();
                    if (retval.Length > 0)
                        throw new System.Exception(retval);
                    else
                        throw exc;
                }
                else
                    throw exc;
            }

            return retval;
        }

        /// <summary>
        /// Follows the same flow as APIGet, but wraps the reply text, or the export path, in
        /// APIResponseVM.Response alongside the response headers.
        /// </summary>
        public Models.ViewModels.APIResponseVM APIGetWithHeaders(Models.ViewModels.APIRequestVM vm)
        {
            var retVm = new Models.ViewModels.APIResponseVM();
            var request = CreateBasicWebRequest(vm);

            request.Method = "GET";
            System.IO.Stream srm = null;
            System.IO.StreamReader srd;

            string retString = "";
            try
            {
                using var t = request.GetResponse();
                // When the response carries no headers, Headers keeps whatever APIResponseVM
                // starts with.
                if (t.Headers != null && t.Headers.Count > 0)
                {
                    retVm.Headers = t.Headers;
                }
                srm = t.GetResponseStream();

                srd = new System.IO.StreamReader(srm);
                if ((vm.ExportPath ?? "").Length == 0)
                {
                    retString = srd.ReadToEnd();
                }
                else
                {
                    using System.IO.FileStream fs = System.IO.File.Create(vm.ExportPath);

                    //Read out the response directly into a filestream so that we can export it correctly!
                    byte[] buffer = new byte[4096];
                    int count = 0;
                    while (0 < (count = t.GetResponseStream().Read(buffer, 0, buffer.Length)))
                    {
                        fs.Write(buffer, 0, count);
                    }
                    fs.Close();
                    retString = vm.ExportPath;
                }
                srd.Close();

                srm.Close();
                t.Close();
            }
            catch (System.Net.WebException exc)
            {
                if (exc.Response != null)
                {
                    srm = exc.Response.GetResponseStream();
                    srd = new System.IO.StreamReader(srm);
                    retString = srd.ReadToEnd();
                    exc.Response.Close();
                    if (retString.Length > 0)
                        throw new System.Exception(retString);
                    else
                        throw exc;
                }
                else
                    throw exc;
            }

            // Response is filled only on success, since every failure path throws before this
            // point.
            retVm.Response = retString;
            return retVm;
        }

        /// <summary>
        /// Writes Message as the request body and returns the reply text; a null Message is sent as
        /// an empty body. Unlike PATCH and PUT, it forces HTTP/1.1 and applies vm.Timeout when that
        /// value is positive.
        /// </summary>
        public string APIPost(Models.ViewModels.APIRequestVM vm)
        {
            System.Net.HttpWebRequest request = CreateBasicWebRequest(vm);

            request.Method = "POST";
            request.ProtocolVersion = System.Net.HttpVersion.Version11;
            // A zero or negative Timeout keeps the HttpWebRequest default.
            if (vm.Timeout > 0) request.Timeout = vm.Timeout;

            byte[] byteData = null;
            string stringData = vm.Message ?? "";
            // ASCII is the default, and it turns each non-ASCII character into '?', so "café"
            // arrives as "caf?" unless Encoding is UFT8.
            var encoding = System.Text.Encoding.ASCII;
            switch (vm.Encoding)
            {
                case Models.ViewModels.EncodingType.UFT8:
                    encoding = System.Text.Encoding.UTF8; break;
            }
            byteData = encoding.GetBytes(stringData);
            // ContentLength is taken from the encoded bytes rather than the string length because
            // the two can differ. In UTF8, "café" is 5 bytes but 4 characters.
            request.ContentLength = byteData.Length;

            System.IO.Stream post = null;

            string retString = "";
            try
            {
                // The request stream is written and closed before GetResponse is called; an empty
                // Message still opens it and writes zero bytes.
                if (byteData != null)
                {
                    post = request.GetRequestStream();
                    post.Write(byteData, 0, byteData.Length);
                    post.Close();
                }

                var response = request.GetResponse();

                post = response.GetResponseStream();
                var isr = new System.IO.StreamReader(post);
                retString = isr.ReadToEnd();
                isr.Close();
                post.Close();
                response.Close();
            }
            catch (System.Net.WebException exc)
            {
                // Error handling is the same as for GET: a non-empty error body becomes the new
                // Exception's message, and otherwise the WebException is rethrown.
                if (exc.Response != null)
                {
                    post = exc.Response.GetResponseStream();
                    var isr = new System.IO.StreamReader(post);
                    retString = isr.ReadToEnd();
                    exc.Response.Close();
                    if (retString.Length > 0)
                        throw new System.Exception(retString);
                    else
                        throw exc;
                }
                else
                    throw exc;
            }

            return retString;
        }
        /// <summary>
        /// Uses the same body encoding as APIPost, including the UFT8 choice, but sends PATCH and
        /// keeps the request's default protocol version and timeout.
        /// </summary>
        public string APIPatch(Models.ViewModels.APIRequestVM vm)
        {
            System.Net.HttpWebRequest request = CreateBasicWebRequest(vm);

            request.Method = "PATCH";

            byte[] byteData = null;
            string stringData = vm.Message ?? "";
            var encoding = System.Text.Encoding.ASCII;
            switch (vm.Encoding)
            {
                case Models.ViewModels.EncodingType.UFT8:
                    encoding = System.Text.Encoding.UTF8; break;
            }
            byteData = encoding.GetBytes(stringData);
            request.ContentLength = byteData.Length;

            System.IO.Stream post = null;

            string retString = "";
            try
            {
                if (byteData != null)
                {
                    post = request.GetRequestStream();
                    post.Write(byteData, 0, byteData.Length);
                    post.Close();
                }

                var response = request.GetResponse();

                post = response.GetResponseStream();
                var isr = new System.IO.StreamReader(post);
                retString = isr.ReadToEnd();
                isr.Close();
                post.Close();
                response.Close();
            }
            catch (System.Net.WebException exc)
            {
                if (exc.Response != null)
                {
                    post = exc.Response.GetResponseStream();
                    var isr = new System.IO.StreamReader(post);
                    retString = isr.ReadToEnd();
                    exc.Response.Close();
                    if (retString.Length > 0)
                        throw new System.Exception(retString);
                    else
                        throw exc;
                }
                else
                    throw exc;
            }

            return retString;
        }

        /// <summary>
        /// Sends PUT with a body built from Message and returns the reply text.
        /// </summary>
        public string APIPut(Models.ViewModels.APIRequestVM vm)
        {
            System.Net.HttpWebRequest request = CreateBasicWebRequest(vm);

            request.Method = "PUT";

            byte[] byteData = null;
            string stringData = vm.Message ?? "";
            // Here Message is always encoded as ASCII whatever vm.Encoding says, so non-ASCII
            // characters arrive as '?'.
            byteData = System.Text.Encoding.ASCII.GetBytes(stringData);
            request.ContentLength = byteData.Length;

            System.IO.Stream post = null;

            string retString = "";
            try
            {
                if (byteData != null)
                {
                    post = request.GetRequestStream();
                    post.Write(byteData, 0, byteData.Length);
                    post.Close();
                }

                var response = request.GetResponse();

                post = response.GetResponseStream();
                var isr = new System.IO.StreamReader(post);
                retString = isr.ReadToEnd();
                isr.Close();
                post.Close();
                response.Close();
            }
            catch (System.Net.WebException exc)
            {
                if (exc.Response != null)
                {
                    post = exc.Response.GetResponseStream();
                    var isr = new System.IO.StreamReader(post);
                    retString = isr.ReadToEnd();
                    exc.Response.Close();
                    if ((retString ?? "").Length > 0)
                        throw new System.Exception(retString);
                    else
                        throw exc;
                }
                else
                    throw exc;
            }

            return retString;
        }

        /// <summary>
        /// Sends DELETE and returns the reply text; a body is included only when Message is
        /// non-empty.
        /// </summary>
        public string APIDelete(Models.ViewModels.APIRequestVM vm)
        {
            System.Net.HttpWebRequest request = CreateBasicWebRequest(vm);

            request.Method = "DELETE";
            // This fixed value replaces any vm.UserAgent that CreateBasicWebRequest applied.
            request.UserAgent = "GalveNex API Connector";

            System.IO.Stream srm = null;
            System.IO.StreamReader srd;

            string retVal = "";
            try
            {
                // A plain delete with no Message opens no request stream. A non-empty Message is
                // sent as ASCII, and no ContentLength is set here.
                if ((vm.Message ?? "").Length > 0)
                {
                    var stringData = vm.Message;
                    byte[] byteData = System.Text.Encoding.ASCII.GetBytes(stringData);

                    srm = request.GetRequestStream();
                    srm.Write(byteData, 0, byteData.Length);
                    srm.Close();
                }

                var response = request.GetResponse();
                srm = response.GetResponseStream();
                srd = new System.IO.StreamReader(srm);
                retVal = srd.ReadToEnd();
                srd.Close();
                srm.Close();
                response.Close();
            }
            catch (System.Net.WebException exc)
            {
                // Unlike the other verbs, any error response becomes a new Exception carrying its
                // body, so the exception message may be empty here.
                if (exc.Response != null)
                {
                    srm = exc.Response.GetResponseStream();
                    srd = new System.IO.StreamReader(srm);
                    retVal = srd.ReadToEnd();
                    exc.Response.Close();
                    throw new System.Exception(retVal);
                }
                else
                    throw exc;
            }

            return retVal;
        }

        /// <summary>
        /// Maps the enum to the header string used for both Content-Type and Accept. JSON, Json and
        /// APPLICATIONJSON give application/json, CUSTOM passes customType through unchanged, and
        /// any value not listed falls back to application/xml.
        /// </summary>
        private string GetFullContentTypeFromCode(Models.ViewModels.ContentType contentType, string customType)
        {
            var ct = "";
            switch (contentType)
            {
                case Models.ViewModels.ContentType.APPLICATIONJSON:
                case Models.ViewModels.ContentType.JSON:
                case Models.ViewModels.ContentType.Json:
                    ct = "application/json"; break;
                case Models.ViewModels.ContentType.FORMDATA:
                    ct = "multipart/form-data"; break;
                case Models.ViewModels.ContentType.IMAGEPNG:
                    ct = "image/png"; break;
                case Models.ViewModels.ContentType.PDF:
                    ct = "application/pdf"; break;
                case Models.ViewModels.ContentType.ZPL:
                    ct = "application/zpl"; break;
                case Models.ViewModels.ContentType.URLENCODED:
                    ct = "application/x-www-form-urlencoded"; break;
                // CUSTOM returns customType exactly as given, including null.
                case Models.ViewModels.ContentType.CUSTOM:
                    ct = customType; break;
                default:
                    ct = "application/xml"; break;
            }
            return ct;
        }

        /// <summary>
        /// Builds the request shared by all verbs from the view model, leaving the verb, body and
        /// timeout to the caller.
        /// </summary>
        private System.Net.HttpWebRequest CreateBasicWebRequest(Models.ViewModels.APIRequestVM vm)
        {
            System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(vm.RequestURL);

            // A null or empty UserAgent falls back to the connector's default string.
            request.UserAgent = (vm.UserAgent ?? "").Length > 0 ? vm.UserAgent : "GalveNex API Connector";

            // NONE leaves the header unset. Any other value goes through
            // GetFullContentTypeFromCode, so a value that has no mapping becomes application/xml.
            if (vm.ContentType != Models.ViewModels.ContentType.NONE) request.ContentType = GetFullContentTypeFromCode(vm.ContentType, vm.CustomContentType);
            if (vm.AcceptContentType != Models.ViewModels.ContentType.NONE) request.Accept = GetFullContentTypeFromCode(vm.AcceptContentType, vm.CustomAcceptContentType);

            if (vm.Credentials != null) request.Credentials = vm.Credentials;
            // PreAuthenticate and AllowRedirect are always copied, so the view model's values
            // replace HttpWebRequest's own defaults.
            request.PreAuthenticate = vm.PreAuthenticate;
            request.AllowAutoRedirect = vm.AllowRedirect;

            if (vm.Headers != null && vm.Headers.Count > 0)
            {
                foreach (var header in vm.Headers)
                {
                    // Headers.Add throws for restricted headers such as Content-Type, Accept or
                    // User-Agent, which have to be set through the dedicated properties above.
                    request.Headers.Add(header.Key, header.Value);
                }
            }

            return request;
        }

    }
}
