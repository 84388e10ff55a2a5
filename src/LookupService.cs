/// <summary>
/// Fetches details for a code from remote services over HTTP and returns them as a string-keyed
/// dictionary, or null when anything fails. FetchBasicDetails and FetchExtendedDetails follow the
/// same steps: fill a request template with the arguments, send it to the same resolved address,
/// parse the reply as XML, and copy the trimmed text of the first matching element into keys seeded
/// with empty strings. FetchSgmlDetails sends a differently built body to another address, cuts a
/// marked section out of an HTML-like reply, parses it with SgmlReader and reads the name and
/// address from fixed table rows. Addresses, bodies, keys and tag names all come from
/// StringResolver.
/// </summary>
internal sealed class LookupService {
    public LookupService() {
    }

    /// <summary>
    /// Request body templates; each fetch method replaces resolved placeholder strings in a copy
    /// with its arguments, leaving the template itself unchanged.
    /// </summary>
    private static string basicRequestTemplate = StringResolver.ResolveString(-1195780161);
    private static string extendedRequestTemplate = StringResolver.ResolveString(-1195779535);

    public static System.Collections.Generic.Dictionary<string, string> FetchBasicDetails(string code) {
        try {
            // This is a process-wide ServicePointManager setting, so the body is sent without
            // first waiting for a 100-Continue reply, and other requests in the process are
            // affected too.
            System.Net.ServicePointManager.Expect100Continue = false;
            System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(StringResolver.ResolveString(-1195781748));
            request.Headers.Clear();
            request.UserAgent = StringResolver.ResolveString(-1195780544);
            request.Method = StringResolver.ResolveString(-1195681522);
            // String.Replace substitutes every occurrence of the placeholder; a null code removes
            // the placeholder instead of throwing.
            string body = basicRequestTemplate.Replace(StringResolver.ResolveString(-1195780580), code);
            // The length is declared before the request stream is opened, and the writer below
            // sends the body that it measures.
            request.ContentLength = body.Length;
            request.Headers.Add(StringResolver.ResolveString(-1195780606), string.Empty);
            request.ContentType = StringResolver.ResolveString(-1195780355);
            // Disposing the writer closes the request stream, which completes the body before
            // GetResponse is called.
            using (System.IO.StreamWriter writer = new System.IO.StreamWriter(request.GetRequestStream())) {
                writer.Write(body);
            }
            string responseText;
            // GetResponse throws a WebException for error status codes, which the catch below
            // turns into a null result.
            using (System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse())
            using (System.IO.StreamReader reader = new System.IO.StreamReader(response.GetResponseStream())) {
                responseText = reader.ReadToEnd();
            }
            System.Xml.XmlDocument document = new System.Xml.XmlDocument();
            // With no resolver, loading does not fetch external resources that the reply refers
            // to.
            document.XmlResolver = null;
            document.LoadXml(responseText);

            string addressKey = StringResolver.ResolveString(-1195673803);
            string nameKey = StringResolver.ResolveString(-1195673792);
            // Both keys are seeded with empty strings, so a caller always finds them even when the
            // reply lacks the matching elements.
            System.Collections.Generic.Dictionary<string, string> result = new System.Collections.Generic.Dictionary<string, string>();
            result[addressKey] = string.Empty;
            result[nameKey] = string.Empty;

            // Only the first element with this tag is used; any later ones are ignored.
            System.Xml.XmlNodeList nodes = document.GetElementsByTagName(StringResolver.ResolveString(-1195780397));
            if (nodes.Count > 0) {
                // After trimming, two resolved substrings are each replaced by the same resolved
                // string; the name below gets only the first of these replacements.
                result[addressKey] = nodes[0].InnerText.Trim()
                    .Replace(StringResolver.ResolveString(-1195672521), StringResolver.ResolveString(-1195688881))
                    .Replace(StringResolver.ResolveString(-1195667403), StringResolver.ResolveString(-1195688881));
            }
            nodes = document.GetElementsByTagName(StringResolver.ResolveString(-1195780402));
            if (nodes.Count > 0) {
                result[nameKey] = nodes[0].InnerText.Trim()
                    .Replace(StringResolver.ResolveString(-1195672521), StringResolver.ResolveString(-1195688881));
            }
            return result;
        } catch (System.Exception) {
        }
        // Network, HTTP and XML failures all end here, so a caller sees null without knowing which
        // step failed.
        return null;
    }

    public static System.Collections.Generic.Dictionary<string, string> FetchExtendedDetails(string code, string firstParameter, string secondParameter) {
        try {
            System.Net.ServicePointManager.Expect100Continue = false;
            System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(StringResolver.ResolveString(-1195781748));
            request.Headers.Clear();
            request.UserAgent = StringResolver.ResolveString(-1195780544);
            request.Method = StringResolver.ResolveString(-1195681522);
            // Three placeholders are filled in order: the code, then firstParameter, then
            // secondParameter.
            string body = extendedRequestTemplate
                .Replace(StringResolver.ResolveString(-1195780580), code)
                .Replace(StringResolver.ResolveString(-1195780424), firstParameter)
                .Replace(StringResolver.ResolveString(-1195780434), secondParameter);
            request.ContentLength = body.Length;
            request.Headers.Add(StringResolver.ResolveString(-1195780606), string.Empty);
            request.ContentType = StringResolver.ResolveString(-1195780355);
            using (System.IO.StreamWriter writer = new System.IO.StreamWriter(request.GetRequestStream())) {
                writer.Write(body);
            }
            string responseText;
            using (System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse())
            using (System.IO.StreamReader reader = new System.IO.StreamReader(response.GetResponseStream())) {
                responseText = reader.ReadToEnd();
            }
            System.Xml.XmlDocument document = new System.Xml.XmlDocument();
            document.XmlResolver = null;
            document.LoadXml(responseText);

            string categoryKey = StringResolver.ResolveString(-1195673629);
            string nameKey = StringResolver.ResolveString(-1195673792);
            // Five keys are seeded with empty strings, but only the category and name are filled
            // from the reply below.
            System.Collections.Generic.Dictionary<string, string> result = new System.Collections.Generic.Dictionary<string, string>();
            result[categoryKey] = string.Empty;
            result[nameKey] = string.Empty;
            result[StringResolver.ResolveString(-1195673849)] = string.Empty;
            result[StringResolver.ResolveString(-1195673845)] = string.Empty;
            result[StringResolver.ResolveString(-1195673601)] = string.Empty;

            System.Xml.XmlNodeList nodes = document.GetElementsByTagName(StringResolver.ResolveString(-1195780452));
            if (nodes.Count > 0) {
                string category = nodes[0].InnerText.Trim()
                    .Replace(StringResolver.ResolveString(-1195672521), StringResolver.ResolveString(-1195688881));
                bool found = false;
                // The comparison ignores case and stores the list's own spelling; a reply of "abc"
                // matching a list entry "Abc" stores "Abc".
                for (int index = 0; index < CodeLists.CompanyCategories.Length; index++) {
                    if (category.ToLower() == CodeLists.CompanyCategories[index].ToLower()) {
                        category = CodeLists.CompanyCategories[index];
                        found = true;
                        break;
                    }
                }
                // A value not in CodeLists.CompanyCategories is stored as an empty string rather
                // than as the raw reply text.
                if (!found) {
                    category = string.Empty;
                }
                result[categoryKey] = category;
            }
            nodes = document.GetElementsByTagName(StringResolver.ResolveString(-1195780234));
            if (nodes.Count > 0) {
                result[nameKey] = nodes[0].InnerText.Trim()
                    .Replace(StringResolver.ResolveString(-1195672521), StringResolver.ResolveString(-1195688881));
            }
            return result;
        } catch (System.Exception) {
        }
        return null;
    }

    public static System.Collections.Generic.Dictionary<string, string> FetchSgmlDetails(string code) {
        try {
            System.Net.ServicePointManager.Expect100Continue = false;
            // Unlike the two XML lookups, this uses its own address and form-style body, and it
            // adds no extra header.
            System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(StringResolver.ResolveString(-1195780255));
            request.Headers.Clear();
            request.UserAgent = StringResolver.ResolveString(-1195780544);
            request.Method = StringResolver.ResolveString(-1195681522);
            code = StringResolver.ResolveString(-1195780273) + code;
            // Prefixing and then keeping the last six characters pads a short code from the
            // resolved prefix and drops the leading characters of a long one; a nine-character
            // code keeps its last six. If the combined text is shorter than six characters,
            // Substring throws and the method returns null.
            code = code.Substring(code.Length - 6);
            string body = StringResolver.ResolveString(-1195780304) + code + StringResolver.ResolveString(-1195780311);
            request.ContentLength = body.Length;
            request.ContentType = StringResolver.ResolveString(-1195780328);
            using (System.IO.StreamWriter writer = new System.IO.StreamWriter(request.GetRequestStream())) {
                writer.Write(body);
            }
            string responseText;
            using (System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse())
            using (System.IO.StreamReader reader = new System.IO.StreamReader(response.GetResponseStream())) {
                responseText = reader.ReadToEnd();
            }

            string startMarker = StringResolver.ResolveString(-1195780128);
            string endMarker = StringResolver.ResolveString(-1195780146);
            // A reply without the start marker yields null instead of an empty dictionary.
            if (!responseText.Contains(startMarker)) {
                return null;
            }
            responseText = responseText.Substring(responseText.IndexOf(startMarker));
            // The text runs from the start marker up to the first end marker that follows it, and
            // the end marker is added back; if no end marker follows, Substring throws and the
            // result is null.
            responseText = responseText.Substring(0, responseText.IndexOf(endMarker)) + endMarker;

            // The extracted fragment is wrapped in resolved prefix and suffix text, so SgmlReader
            // receives it as a whole document.
            System.IO.StringReader input = new System.IO.StringReader(StringResolver.ResolveString(-1195646132) + responseText + StringResolver.ResolveString(-1195641568));
            Sgml.SgmlReader sgmlReader = new Sgml.SgmlReader();
            sgmlReader.DocType = StringResolver.ResolveString(-1195646157);
            sgmlReader.WhitespaceHandling = System.Xml.WhitespaceHandling.None;
            // Element names are lowercased, so the tag lookup below matches whatever case the
            // reply used.
            sgmlReader.CaseFolding = Sgml.CaseFolding.ToLower;
            sgmlReader.InputStream = input;
            System.Xml.XmlDocument document = new System.Xml.XmlDocument();
            document.PreserveWhitespace = true;
            document.XmlResolver = null;
            document.Load(sgmlReader);

            System.Xml.XmlNodeList rows = document.GetElementsByTagName(StringResolver.ResolveString(-1195647228));
            System.Collections.Generic.Dictionary<string, string> result = new System.Collections.Generic.Dictionary<string, string>();
            if (rows.Count < 2) {
                return null;
            }
            string separator = StringResolver.ResolveString(-1195681293);
            // The name comes from the second child node of the third row, cut at the first
            // resolved separator if one is present.
            string name = rows[2].ChildNodes[1].InnerText;
            if (name.Contains(separator)) {
                name = name.Substring(0, name.IndexOf(separator));
            }
            name = name.Trim();
            result[StringResolver.ResolveString(-1195673792)] = name;

            string address = string.Empty;
            // Address rows start at index 5 and stop after index 11, so at most seven rows are
            // read; with 20 rows, indices 5 to 11 are each trimmed and appended, each followed by
            // the resolved separator.
            if (rows.Count > 5) {
                for (int index = 5; index < rows.Count; index++) {
                    address += rows[index].ChildNodes[1].InnerText.Trim();
                    address = address.Trim() + StringResolver.ResolveString(-1195688881);
                    if (index == 11) {
                        break;
                    }
                }
            }
            result[StringResolver.ResolveString(-1195673803)] = address;
            return result;
        } catch (System.Exception) {
        }
        return null;
    }
}
