using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.IO;
using System.Text;
using System.Runtime.Serialization.Json;
using Miletra.ResponseClasses;

namespace Miletra
{
    public class Api
    {
        private string _serverBaseUrl;
        private bool _responseInXMLFormat;//false for Json and true for XML.

        public uint Timeout { get; set; }
        public string ConsumerToken { get; set; }
        public string AppId { get; }

        #region URL appending and parameter validation

        private string fixUri(string uri)
        {
            uri = _serverBaseUrl + uri;
            if (_responseInXMLFormat == false)
            {
                if (uri.IndexOf('?') >= 0)
                {
                    uri = uri + "&alt=json";
                }
                else
                {
                    uri = uri + "?alt=json";
                }
            }
            return uri;
        }

        /// <summary>
        /// Validates a Parameter 
        /// </summary>
        /// <param name="p"></param>
        /// <param name="v"></param>
        /// <returns></returns>
        private bool validateParameter(Parameter p, object v)
        {
            if (p.type == "string")
            {
                string stringValue = Convert.ToString(v);
                if (p.maxLength > -1 && stringValue.Length > p.maxLength)
                {
                    throw new MiletraException(string.Format("Length of parameter {0} cannot be greater than {1}.", p.name, p.maxLength), 1000);
                }
                if (p.minLength > -1 && stringValue.Length < p.minLength)
                {
                    throw new MiletraException(string.Format("Length of parameter {0} cannot be less than {1}.", p.name, p.minLength), 1000);
                }
                if (p.enumList.Length > 0)
                {
                    if (!p.enumList.Contains(stringValue))
                    {
                        throw new MiletraException(string.Format("{0} is not a valid value for {1}. Valid values are [{2}].", stringValue, p.name, string.Join(", ", p.enumList)), 1000);
                    }
                }
            }
            if (p.type == "integer")
            {
                int intValue = Convert.ToInt32(v);
                if (p.maximum > -1 && intValue > p.maximum)
                {
                    throw new MiletraException(string.Format("Value of parameter {0} cannot be greater than {1}.", p.name, p.maximum), 1000);
                }
                if (p.minimum > -1 && intValue < p.minimum)
                {
                    throw new MiletraException(string.Format("Value of parameter {0} cannot be less than {1}.", p.name, p.minimum), 1000);
                }
            }
            if (p.type == "indexingDataObject")
            {
                NameValueCollection nv = (NameValueCollection)v;
                if (nv.Count == 0)
                {
                    throw new MiletraException(string.Format("The parameter {0} must contain the name and value of at least one attribute of the entity", p.name), 1000);
                }
            }
            return true;
        }

        #endregion

        /// <summary>
        /// Sends a web request and downloads the data as file.
        /// </summary>
        /// <param name="requestType"></param>
        /// <param name="uri"></param>
        /// <param name="requestHeaders"></param>
        /// <param name="bodyData">The xml needed to send to the API.</param>
        /// <param name="bodyDataIsFileName"></param>
        /// <returns>Path of the downloaded file in the temp folder.</returns>
        private string downloadFile(string requestType, string uri, NameValueCollection requestHeaders, string bodyData, bool bodyDataIsFileName)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(fixUri(uri));
            HttpWebResponse response = sendRequest(request, requestType, requestHeaders, bodyData, bodyDataIsFileName);
            string fileName = response.Headers.Get("Content-Disposition").Split(new String[] { "filename=" }, StringSplitOptions.None)[1];
            string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
            string extension = Path.GetExtension(fileName);
            string folderPath = Path.GetTempPath();
            string filePath = Path.Combine(folderPath, fileName);
            int i = 0;
            while (File.Exists(filePath))
            {
                i++;
                filePath = Path.Combine(folderPath, fileNameWithoutExtension + " " + i.ToString() + extension);
            }

            byte[] buffer = new byte[4096];
            int bytesRead;
            using (var fileStream = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read))
            {
                Stream responseStream = response.GetResponseStream();
                do
                {
                    bytesRead = responseStream.Read(buffer, 0, buffer.Length);
                    if (bytesRead > 0)
                    {
                        fileStream.Write(buffer, 0, bytesRead);
                    }
                }
                while (bytesRead > 0);
                responseStream.Close();
                fileStream.Close();
            }
            return filePath;
        }

        /// <summary>
        /// Sends a request to the HTTP Server and return the 
        /// response as a text.
        /// </summary>
        /// <param name="requestType">POST, PUT, GET, DELETE or PATCH.</param>
        /// <param name="uri">The URI</param>
        /// <param name="requestHeaders">NameValueCollection of headers.</param>
        /// <param name="bodyData">The body of POST and PUT request.</param>
        /// <returns>Response body.</returns>
        private string makeRequest(string requestType, string uri, NameValueCollection requestHeaders, string bodyData, bool bodyDataIsFileName)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(fixUri(uri));
            if (bodyDataIsFileName)
            {
                request.ContentType = "application/octet-stream";
                FileInfo fileInfo = new FileInfo(bodyData);
                requestHeaders.Add("Upload-Content-FileName", Path.GetFileName(bodyData));
                requestHeaders.Add("Upload-Content-Length", fileInfo.Length.ToString());
                requestHeaders.Add("Upload-Content-Type", "application/octet-stream");
                requestHeaders.Set("Pragma", "no-cache");

            }
            else
            {
                request.ContentType = "text/xml";
                request.ContentLength = Encoding.UTF8.GetByteCount(bodyData);
            }
            HttpWebResponse response = sendRequest(request, requestType, requestHeaders, bodyData, bodyDataIsFileName);
            Console.WriteLine("Received response from sendRequest");
            Stream responseStream = response.GetResponseStream();
            Console.WriteLine("Received response stream");
            Encoding responseEncoding = Encoding.GetEncoding("utf-8");
            StreamReader sr = new StreamReader(responseStream, responseEncoding);
            string responseText = sr.ReadToEnd();
            sr.Close();
            response.Close();
            return responseText;
        }

        /// <summary>
        /// Sends HTTP requests.
        /// </summary>
        /// <param name="request">The HTTPWebrRequest to send.</param>
        /// <param name="requestType">POST, PUT, GET or DELETE</param>
        /// <param name="requestHeaders">NameValueCollection of Headers.</param>
        /// <param name="bodyData">Text to be sent as body for POST and PUT requests.</param>
        /// <returns>HTTPWebResponse</returns>
        private HttpWebResponse sendRequest(HttpWebRequest request, string requestType, NameValueCollection requestHeaders, string bodyData, bool bodyDataIsFileName)
        {
            HttpWebResponse response = null;
            requestType = requestType.ToUpper();
            request.Timeout = (int)Timeout;

            try
            {

                request.Method = requestType;
                if (request.RequestUri.OriginalString.Contains("/signin") == false)
                {
                    requestHeaders.Add("Consumer-Token", ConsumerToken);
                }

                request.Headers.Add(requestHeaders);
                if ((requestType == "POST") || (requestType == "PUT"))
                {
                    if (bodyDataIsFileName == false)
                    {
                        using (StreamWriter writer = new StreamWriter(request.GetRequestStream()))
                        {
                            writer.Write(bodyData);
                            writer.Flush();
                        };
                    }
                    else
                    {

                        byte[] fileData;
                        using (FileStream fileStream = new FileStream(bodyData, FileMode.Open, FileAccess.Read))
                        {
                            fileData = new byte[fileStream.Length];
                            fileStream.Read(fileData, 0, fileData.Length);
                            fileStream.Close();
                        }

                        request.ContentLength = fileData.Length;

                        using (Stream writer = request.GetRequestStream())
                        {
                            writer.Write(fileData, 0, fileData.Length);
                            writer.Close();
                        }
                    }
                }
                Console.WriteLine("Getting response in sendRequest for " + request.RequestUri);
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException webEx)
            {
                if (webEx.Response != null)
                {
                    string errorText = string.Empty;
                    using (HttpWebResponse errorResponse = webEx.Response as HttpWebResponse)
                    {
                        StreamReader reader = new StreamReader(errorResponse.GetResponseStream());
                        int code = (int)errorResponse.StatusCode;
                        errorText = reader.ReadToEnd();
                        reader.Close();
                        errorResponse.Close();
                        throw new MiletraException(errorText, code);
                    }
                }
                else
                {
                    throw new MiletraException(webEx.Message);
                }
            }
            Console.WriteLine("-----------------------");
            return response;
        }

        private string insertQueryParameterIfProvided(bool firstParameter, string paramName, string paramValue)
        {
            string queryPart = "";
            string separator = firstParameter ? "?" : "&";
            if (!string.IsNullOrEmpty(paramValue))
            {
                queryPart = separator + paramName + "=" + paramValue;
            }
            return queryPart;
        }

        /// <summary>
        /// Constructs the Api object and logs in.
        /// </summary>
        /// <param name="serverBaseUrl"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="ApplicationId"></param>
        public Api(string serverBaseUrl, string userName, string password, string ApplicationId)
        {
            Timeout = 300000;//miliseconds
            _serverBaseUrl = serverBaseUrl;
            if (_serverBaseUrl.StartsWith("http://") == false && _serverBaseUrl.StartsWith("https://") == false)
            {
                _serverBaseUrl = "http://" + _serverBaseUrl;
            }
            this._responseInXMLFormat = false;

            validateParameter(new Parameter()
            {
                name = "AppId",
                inLocation = "header",
                type = "string",
                required = true
            }, ApplicationId);
            ApplicationId += "-dotNetSDK";
            AppId = ApplicationId;
            Login(userName, password);
        }

        /// <summary>
        /// Constructs the API object.
        /// </summary>
        /// <param name="serverBaseUrl"></param>
        /// <param name="consumerToken"></param>
        public Api(string serverBaseUrl, string consumerToken)
        {
            if (string.IsNullOrEmpty(consumerToken))
            {
                throw new MiletraException("consumerToken cannot be empty.", 1001);
            }

            Timeout = 300000;//miliseconds
            _serverBaseUrl = serverBaseUrl;
            if (_serverBaseUrl.StartsWith("http://") == false && _serverBaseUrl.StartsWith("https://") == false)
            {
                _serverBaseUrl = "http://" + _serverBaseUrl;
            }
            this._responseInXMLFormat = false;
            ConsumerToken = consumerToken;
        }

        /// <summary>
        /// Gets the version number of SDK as string.
        /// </summary>
        /// <returns>The version number as a string. E.g. "0.2.1"</returns>
        public string Version()
        {
            return "0.9.0.0";
        }

        private string fixResponseJson(string Json)
        {
            Json = Json.Trim();
            if (Json.IndexOf("\"summary\" :") > -1)
            {
                //Its a complex JSON that has Summary and Response tags, let's get the individual results.
                int responseTagindex = Json.IndexOf("\"response\" :") + "\"response\" :".Length;
                Json = Json.Substring(responseTagindex, Json.Length - (responseTagindex + 1));
            }
            Json = Json.Replace("\"True\"", "true").Replace("\"False\"", "false");
            return Json;
        }

        private string changeFirstPropertyName(string Json)
        {
            int start = Json.IndexOf("\"");
            int end = Json.IndexOf("\"", start + 1);

            Json = Json.Substring(0, start + 1) + "results" + Json.Substring(end);
            return Json;
        }

        private string indexingDataObjectToXml(NameValueCollection indexingDataObject, string entityName)
        {
            string prefix = "<" + entityName + ">\n<extended_attributes>\n";
            string suffix = "</extended_attributes>\n</" + entityName + ">";
            string middle = "";
            foreach (string key in indexingDataObject.AllKeys)
            {
                middle += "<attribute name=\"" + key + "\">" + indexingDataObject[key] + "</attribute>\n";
            }
            return prefix + middle + suffix;
        }

        private string tagObjectToXml(List<string> tagObject)
        {
            string prefix = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><document><tags>";
            string suffix = "</tags></document>";
            return prefix + String.Join(",", tagObject) + suffix;
        }

        private string folderObjectToXml(string folderObject)
        {
            string prefix = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><document><boundtofolder oid=\"0\">";
            string suffix = "</boundtofolder></document>";
            return prefix + folderObject + suffix;
        }

        private MemoryStream getMemoryStreamFromString(string Json)
        {
            return new MemoryStream(Encoding.UTF8.GetBytes(Json));
        }

        private MemoryStream getMemoryStreamFromJson(string Json)
        {
            return getMemoryStreamFromString(fixResponseJson(Json));
        }

        private MemoryStream getMemoryStreamFromJsonEx(string Json)
        {
            return getMemoryStreamFromString(changeFirstPropertyName(fixResponseJson(Json)));
        }

        /// <summary>
        /// Signs in and gets a new ConsumerToken.
        /// </summary>
        /// <param name="username">Users valid login id.</param>
        /// <param name="password">The users login password.</param>
        /// <returns>The new ConsumerToken.</returns>
        public string Login(string username, string password)
        {
            string accessLevel = "default";
            #region Parameter Validations
            Parameter usernameP = new Parameter()
            {
                name = "username",
                inLocation = "header",
                type = "string",
                required = true
            };
            validateParameter(usernameP, username);
            Parameter passwordP = new Parameter()
            {
                name = "password",
                inLocation = "header",
                type = "string",
                required = true
            };
            validateParameter(passwordP, password);
            #endregion
            NameValueCollection requestHeaders = new NameValueCollection();
            requestHeaders.Add("username", username);
            requestHeaders.Add("password", password);
            requestHeaders.Add("AccessLevel", accessLevel);
            requestHeaders.Add("AppId", this.AppId);
            ConsumerToken = makeRequest("post", "/signin/post.ashx", requestHeaders, string.Empty, false).Trim();
            return ConsumerToken;
        }

        /// <summary>
        /// Logs the user out of Miletra Application and releases resources/
        /// User should always logout to release resources.
        /// </summary>
        /// <returns>Returns the response from the HTTP server.</returns>
        public string Logout()
        {
            string action = "Signout";
            string responseText = string.Empty;
            if (string.IsNullOrEmpty(ConsumerToken) == false)
            {
                NameValueCollection requestHeaders = new NameValueCollection();
                requestHeaders.Add("Action", action);
                responseText = makeRequest("post", "/signout/post.ashx", requestHeaders, string.Empty, false);
            }
            ConsumerToken = string.Empty;
            return responseText;

        }

        /// <summary>
        /// Gets the items of an entity type in a database.
        /// </summary>
        /// <param name="startIndex">Index of the first result to return.</param>
        /// <param name="maxResults">Maximum number of results to return. MAX = 1000</param>
        /// <returns>List of entity items</returns>
        public GetEntityItemsResponse GetEntityItems(int dbId, string entityTypeName, string searchExpression, string details, string sort, bool desc, int startIndex, int maxResults)
        {
            if (string.IsNullOrEmpty(ConsumerToken))
            {
                throw new MiletraException("Cannot execute method. This may happen if you have called Logout before this call. Make sure you are logged in before calling this method.", 2000);
            }

            Parameter dbIdP = new Parameter
            {
                name = "dbId",
                inLocation = "path",
                type = "integer",
                required = true,
                format = "int32",
                minimum = 1,
            };
            validateParameter(dbIdP, dbId);
            Parameter entityTypeNameP = new Parameter
            {
                name = "entityTypeName",
                inLocation = "path",
                type = "string",
                required = true
            };
            validateParameter(entityTypeNameP, entityTypeName);
            Parameter searchExpressionP = new Parameter
            {
                name = "searchExpression",
                inLocation = "path",
                type = "string",
            };
            validateParameter(searchExpressionP, searchExpression);
            Parameter detailsP = new Parameter
            {
                name = "details",
                inLocation = "path",
                type = "string",
                required = true,
            };
            validateParameter(detailsP, details);
            if (string.IsNullOrEmpty(details))
            {
                details = "full";
            }
            Parameter sortP = new Parameter
            {
                name = "sort",
                inLocation = "query",
                type = "string",
            };
            validateParameter(sortP, sort);
            Parameter descP = new Parameter
            {
                name = "desc",
                inLocation = "query",
                type = "boolean",
            };
            validateParameter(descP, desc);
            Parameter startIndexP = new Parameter
            {
                name = "start-index",
                inLocation = "query",
                type = "integer",
                required = true,
                format = "int32",
                minimum = 1
            };
            validateParameter(startIndexP, startIndex);
            Parameter maxResultsP = new Parameter
            {
                name = "max-results",
                inLocation = "query",
                type = "integer",
                required = true,
                format = "int32",
                maximum = 1000,
                minimum = 1
            };
            validateParameter(maxResultsP, maxResults);

            var requestHeaders = new NameValueCollection();
            var dcjs = new DataContractJsonSerializer(typeof(GetEntityItemsResponse));
            return (GetEntityItemsResponse)dcjs.ReadObject(
                getMemoryStreamFromJsonEx(
            makeRequest("get", $"/{entityTypeName}/{dbId}/all/{details}/get.ashx?{searchExpression}" +
            insertQueryParameterIfProvided(false, "sort", sort) +
            insertQueryParameterIfProvided(false, "desc", desc.ToString()) +
            insertQueryParameterIfProvided(false, "start-index", startIndex.ToString()) +
            insertQueryParameterIfProvided(false, "max-results", maxResults.ToString()), requestHeaders, string.Empty, false)));
        }

        public AddEntityItemResponse AddStackItem(int dbId, string entityTypeName, NameValueCollection stackItemData)
        {
            if (string.IsNullOrEmpty(ConsumerToken))
            {
                throw new MiletraException("Cannot execute method. This may happen if you have called Logout before this call. Make sure you are logged in before calling this method.", 2000);
            }

            Parameter dbIdP = new Parameter
            {
                name = "dbId",
                inLocation = "path",
                type = "integer",
                required = true,
                format = "int32",
                minimum = 1,
            };
            validateParameter(dbIdP, dbId);
            Parameter entityTypeNameP = new Parameter
            {
                name = "entityTypeName",
                inLocation = "path",
                type = "string",
                required = true
            };
            validateParameter(entityTypeNameP, entityTypeName);
            Parameter stackItemDataP = new Parameter
            {
                name = "stackItemData",
                inLocation = "body",
                type = "indexingDataObject",
                required = true,
                schema = "{\"type\":\"string\",\"x-type\":\"indexingDataObject\",\"x-nameOfPropertyWithEntityName\":\"entityTypeName\"}"
            };
            validateParameter(stackItemDataP, stackItemData);

            var requestHeaders = new NameValueCollection();
            var dcjs = new DataContractJsonSerializer(typeof(AddEntityItemResponse));
            return (AddEntityItemResponse)dcjs.ReadObject(
                getMemoryStreamFromJsonEx(
            makeRequest("post", $"/{entityTypeName}/{dbId}/all/full/post.ashx", requestHeaders, indexingDataObjectToXml(stackItemData, entityTypeName), false)));
        }

        /// <summary>
        /// Gets the list databases
        /// </summary>
        /// <param name="startIndex"></param>
        /// <param name="maxResults"></param>
        /// <returns></returns>
        public GetDbListResponse GetDbList(int startIndex, int maxResults)
        {
            if (string.IsNullOrEmpty(ConsumerToken))
            {
                throw new MiletraException("Cannot execute method. This may happen if you have called Logout before this call. Make sure you are logged in before calling this method.", 2000);
            }

            Parameter startIndexP = new Parameter
            {
                name = "start-index",
                inLocation = "query",
                type = "integer",
                required = true,
                format = "int32",
                minimum = 1
            };
            validateParameter(startIndexP, startIndex);
            Parameter maxResultsP = new Parameter
            {
                name = "max-results",
                inLocation = "query",
                type = "integer",
                required = true,
                format = "int32",
                maximum = 1000,
                minimum = 1
            };
            validateParameter(maxResultsP, maxResults);

            var requestHeaders = new NameValueCollection();
            var dcjs = new DataContractJsonSerializer(typeof(GetDbListResponse));
            return (GetDbListResponse)dcjs.ReadObject(
                getMemoryStreamFromJson(
            makeRequest("get", "/database/all/full/get.ashx" +
            insertQueryParameterIfProvided(true, "start-index", startIndex.ToString()) +
            insertQueryParameterIfProvided(false, "max-results", maxResults.ToString()), requestHeaders, string.Empty, false)));
        }

        public GetEntityListResponse GetEntityList(int dbId, string details)
        {
            if (string.IsNullOrEmpty(ConsumerToken))
            {
                throw new MiletraException("Cannot execute method. This may happen if you have called Logout before this call. Make sure you are logged in before calling this method.", 2000);
            }

            Parameter dbIdP = new Parameter
            {
                name = "dbId",
                inLocation = "path",
                type = "integer",
                required = true,
                format = "int32",
                minimum = 1,
            };
            validateParameter(dbIdP, dbId);
            Parameter detailsP = new Parameter
            {
                name = "details",
                inLocation = "path",
                type = "string",
                required = true,
            };
            validateParameter(detailsP, details);
            if (string.IsNullOrEmpty(details))
            {
                details = "full";
            }

            var requestHeaders = new NameValueCollection();
            var dcjs = new DataContractJsonSerializer(typeof(GetEntityListResponse));
            return (GetEntityListResponse)dcjs.ReadObject(
                getMemoryStreamFromJson(
            makeRequest("get", $"/entitymetadata/{dbId}/all/{details}/get.ashx?iscustomentity=true", requestHeaders, string.Empty, false)));
        }

        public string UpdateStackItem(int dbId, string stackTypeName, int stackItemId, NameValueCollection stackItemData)
        {
            if (string.IsNullOrEmpty(ConsumerToken))
            {
                throw new MiletraException("Cannot execute method. This may happen if you have called Logout before this call. Make sure you are logged in before calling this method.", 2000);
            }

            Parameter dbIdP = new Parameter
            {
                name = "dbId",
                inLocation = "path",
                type = "integer",
                required = true,
                format = "int32",
                minimum = 1,
            };
            validateParameter(dbIdP, dbId);
            Parameter stackTypeNameP = new Parameter
            {
                name = "stackTypeName",
                inLocation = "path",
                type = "string",
                required = true
            };
            validateParameter(stackTypeNameP, stackTypeName);
            Parameter stackItemIdP = new Parameter
            {
                name = "stackItemId",
                inLocation = "path",
                type = "integer",
                required = true,
                format = "int32",
                minimum = 1
            };
            validateParameter(stackItemIdP, stackItemId);
            Parameter stackItemDataP = new Parameter
            {
                name = "stackItemData",
                inLocation = "body",
                type = "indexingDataObject",
                required = true,
                schema = "{\"type\":\"string\",\"x-type\":\"indexingDataObject\",\"x-nameOfPropertyWithEntityName\":\"stackTypeName\"}"
            };
            validateParameter(stackItemDataP, stackItemData);

            var requestHeaders = new NameValueCollection();
            return makeRequest("put", $"/{stackTypeName}/{dbId}/all/full/{stackItemId}/put.ashx", requestHeaders, indexingDataObjectToXml(stackItemData, stackTypeName), false);
        }

        public string DeleteStackItem(int dbId, string stackTypeName, int stackItemId)
        {
            if (string.IsNullOrEmpty(ConsumerToken))
            {
                throw new MiletraException("Cannot execute method. This may happen if you have called Logout before this call. Make sure you are logged in before calling this method.", 2000);
            }

            Parameter dbIdP = new Parameter
            {
                name = "dbId",
                inLocation = "path",
                type = "integer",
                required = true,
                format = "int32",
                minimum = 1,
            };
            validateParameter(dbIdP, dbId);
            Parameter stackTypeNameP = new Parameter
            {
                name = "stackTypeName",
                inLocation = "path",
                type = "string",
                required = true
            };
            validateParameter(stackTypeNameP, stackTypeName);
            Parameter stackItemIdP = new Parameter
            {
                name = "stackItemId",
                inLocation = "path",
                type = "integer",
                required = true,
                format = "int32",
                minimum = 1
            };
            validateParameter(stackItemIdP, stackItemId);

            var requestHeaders = new NameValueCollection();
            return makeRequest("delete", $"/{stackTypeName}/{dbId}/all/full/{stackItemId}/delete.ashx", requestHeaders, string.Empty, false);
        }

        public string DeleteDocument(int dbId, int documentId)
        {
            if (string.IsNullOrEmpty(ConsumerToken))
            {
                throw new MiletraException("Cannot execute method. This may happen if you have called Logout before this call. Make sure you are logged in before calling this method.", 2000);
            }

            Parameter dbIdP = new Parameter
            {
                name = "dbId",
                inLocation = "path",
                type = "integer",
                required = true,
                format = "int32",
                minimum = 1,
            };
            validateParameter(dbIdP, dbId);
            Parameter documentIdP = new Parameter
            {
                name = "documentId",
                inLocation = "path",
                type = "integer",
                required = true,
                format = "int32",
                minimum = 1
            };
            validateParameter(documentIdP, documentId);

            var requestHeaders = new NameValueCollection();
            return makeRequest("delete", $"/document/{dbId}/all/full/{documentId}/delete.ashx", requestHeaders, string.Empty, false);
        }

        public string DownloadDocument(int dbId, int documentId)
        {
            if (string.IsNullOrEmpty(ConsumerToken))
            {
                throw new MiletraException("Cannot execute method. This may happen if you have called Logout before this call. Make sure you are logged in before calling this method.", 2000);
            }

            Parameter dbIdP = new Parameter
            {
                name = "dbId",
                inLocation = "path",
                type = "integer",
                required = true,
                format = "int32",
                minimum = 1,
            };
            validateParameter(dbIdP, dbId);
            Parameter documentIdP = new Parameter
            {
                name = "documentId",
                inLocation = "path",
                type = "integer",
                required = true,
                format = "int32",
                minimum = 1
            };
            validateParameter(documentIdP, documentId);

            var requestHeaders = new NameValueCollection();
            return downloadFile("get", $"/download/document/{dbId}/{documentId}/get.ashx", requestHeaders, string.Empty, false);
        }

        public AddEntityItemResponse AddDocument(int dbId, string fileName)
        {
            if (string.IsNullOrEmpty(ConsumerToken))
            {
                throw new MiletraException("Cannot execute method. This may happen if you have called Logout before this call. Make sure you are logged in before calling this method.", 2000);
            }

            Parameter dbIdP = new Parameter
            {
                name = "dbId",
                inLocation = "path",
                type = "integer",
                required = true,
                format = "int32",
                minimum = 1,
            };
            validateParameter(dbIdP, dbId);
            Parameter fileNameP = new Parameter
            {
                name = "fileName",
                inLocation = "form",
                type = "file",
                required = true,
                schema = "{\"type\":\"file\"}"
            };
            validateParameter(fileNameP, fileName);

            var requestHeaders = new NameValueCollection();
            var dcjs = new DataContractJsonSerializer(typeof(AddEntityItemResponse));
            return (AddEntityItemResponse)dcjs.ReadObject(
                getMemoryStreamFromJsonEx(
            makeRequest("post", $"/upload/document/{dbId}/post.ashx", requestHeaders, fileName, true)));
        }
    }
}
