/*
 * Drives the running panel over HTTP the way a browser would, with one cookie container so the
 * login session holds across requests. Every request goes through Send, which stores the last
 * response's status, Location header and body in public fields that tests read after each call.
 * Error responses are read like any other instead of being thrown. PostBack and PostBackLink first
 * GET the page, rebuild the WebForms form from its inputs, then POST it back.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace Cysafen.Knight.Tests.Panel
{
    /// <summary>
    /// A browser for the started panel: keeps the session cookie, does not follow redirects,
    /// and posts WebForms pages back with their hidden fields.
    /// </summary>
    public class Browser
    {
        public const string Root = "http://127.0.0.1:52188/";
        /// <summary>
        /// The container lasts as long as the object, so one Browser is one signed-in session and a
        /// new Browser starts signed out.
        /// </summary>
        private readonly CookieContainer _cookies = new CookieContainer();

        /// <summary>
        /// Status, Location and Body are overwritten by every request, so read them before the next
        /// call.
        /// </summary>
        public int Status;
        public string Location;
        public string Body;

        public string Get(string path)
        {
            return Send(path, null, null);
        }

        public string Post(string path, IDictionary<string, string> fields)
        {
            // Each pair is URL-encoded and joined with &; a trailing & is left in, and an empty
            // dictionary posts an empty body.
            var data = new StringBuilder();
            foreach (var field in fields)
                data.Append(HttpUtility.UrlEncode(field.Key)).Append('=').Append(HttpUtility.UrlEncode(field.Value)).Append('&');
            return Send(path, Encoding.UTF8.GetBytes(data.ToString()), "application/x-www-form-urlencoded");
        }

        /// <summary>
        /// Opens the page, then posts it back as a click on the button, with the fields changed.
        /// </summary>
        public string PostBack(string path, string button, IDictionary<string, string> fields = null)
        {
            Get(path);
            var form = new Dictionary<string, string>();
            // Carries hidden, text and password inputs, which brings back the view state and event
            // validation fields; name and value may sit anywhere in the tag, and a missing value
            // becomes an empty string.
            foreach (Match m in Regex.Matches(Body, "<input[^>]*type=\"(?:hidden|text|password)\"[^>]*>"))
            {
                string name = Regex.Match(m.Value, "name=\"([^\"]*)\"").Groups[1].Value;
                form[HttpUtility.HtmlDecode(name)] = HttpUtility.HtmlDecode(Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value);
            }
            // A submit button counts as clicked only when its name and value are posted; the value
            // is read from markup where value directly follows name, and is empty otherwise.
            if (button != null)
                form[button] = Regex.Match(Body, "name=\"" + button + "\" value=\"([^\"]*)\"").Groups[1].Value;
            // Given fields are applied last, so they override page values and can add what the
            // scan skips, such as checkboxes, drop-down lists or __EVENTTARGET.
            if (fields != null)
                foreach (var field in fields)
                    form[field.Key] = field.Value;
            return Post(path, form);
        }

        /// <summary>
        /// Opens the page, then posts it back as a click on the link button whose text is given.
        /// </summary>
        public string PostBackLink(string path, string linkText)
        {
            Get(path);
            // Finds the __doPostBack call whose anchor text is exactly linkText, with the quote
            // raw or as the &#39; entity; group 1 is the event target, and it is empty when no
            // link matches.
            Match link = Regex.Match(Body, "__doPostBack\\((?:'|&#39;)([^'&]*)(?:'|&#39;)[^>]*>" + Regex.Escape(linkText) + "<");
            var form = new Dictionary<string, string> { { "__EVENTTARGET", link.Groups[1].Value }, { "__EVENTARGUMENT", "" } };
            // Only hidden inputs are carried here, and their names are used as found, without HTML
            // decoding.
            foreach (Match m in Regex.Matches(Body, "<input[^>]*type=\"hidden\"[^>]*>"))
                form[Regex.Match(m.Value, "name=\"([^\"]*)\"").Groups[1].Value] = HttpUtility.HtmlDecode(Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value);
            // Set again because a hidden __EVENTTARGET input on the page, normally empty, would
            // overwrite the value set above.
            form["__EVENTTARGET"] = link.Groups[1].Value;
            return Post(path, form);
        }

        /// <summary>
        /// Posts a file as the multipart field given.
        /// </summary>
        public string Upload(string path, string field, string file)
        {
            // The random boundary keeps the file bytes from ending the part early; the body holds
            // one file part and then the closing boundary.
            string boundary = "----knight" + System.Guid.NewGuid().ToString("N");
            var data = new MemoryStream();
            byte[] head = Encoding.UTF8.GetBytes("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + field + "\"; filename=\"" + Path.GetFileName(file) + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
            data.Write(head, 0, head.Length);
            byte[] content = File.ReadAllBytes(file);
            data.Write(content, 0, content.Length);
            byte[] tail = Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");
            data.Write(tail, 0, tail.Length);
            return Send(path, data.ToArray(), "multipart/form-data; boundary=" + boundary);
        }

        public string Login(string user, string pwd, string mac = "")
        {
            // The handler's reply is short text that tests compare exactly; the session cookie it
            // sets stays in the container.
            return Post("Ashx/login.ashx", new Dictionary<string, string> { { "act", "login" }, { "loginId", user }, { "password", pwd }, { "mac", mac } });
        }

        private string Send(string path, byte[] data, string contentType)
        {
            var request = (HttpWebRequest)WebRequest.Create(Root + path);
            request.CookieContainer = _cookies;
            // Redirects are not followed, so a 302 and its Location stay visible to the test.
            request.AllowAutoRedirect = false;
            request.Timeout = 120000;
            if (data != null)
            {
                request.Method = "POST";
                request.ContentType = contentType;
                using (Stream stream = request.GetRequestStream())
                    stream.Write(data, 0, data.Length);
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex) when (ex.Response != null)
            {
                // An error status makes GetResponse throw a WebException; taking its response lets
                // such pages be read like others, while failures with no response, such as a
                // refused connection, still throw.
                response = (HttpWebResponse)ex.Response;
            }
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                Status = (int)response.StatusCode;
                Location = response.Headers["Location"];
                Body = reader.ReadToEnd();
            }
            return Body;
        }
    }
}
