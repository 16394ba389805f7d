/*
 * Wraps the SOAP calls the player makes to the profile service: each public method packs its
 * arguments, in order, into an object array, hands it with the operation name to
 * SoapHttpClientProtocol.Invoke, and casts the first returned element to the declared result type.
 * Every request goes to whatever Url the caller has set on the instance before the call. A SOAP
 * fault or transport failure comes back as an exception from Invoke, not as a return value. The
 * two enums are serialized by name as XML types in the service namespace, and only
 * SendRecorderStatus sends them.
 */
using System;
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace WavPlayer.URxWebService
{
    /// <summary>
    /// SOAP client of the enterprise and centralized profile service, in the shape wsdl.exe
    /// generates. The callers set Url to EnterpriseServerURL or ProfileUpdateSite followed by
    /// "/USBRecorderWebService/Service.asmx".
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "ServiceSoap", Namespace = "http://tempuri.org/")]
    public partial class Service : SoapHttpClientProtocol
    {
        /// <summary>
        /// A negative result means the credentials were rejected.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/TryLogin", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int TryLogin(string user, string password)
        {
            // The array order must match the method's parameter order, because Invoke maps the
            // elements to the wrapped request's parameters by position.
            object[] results = this.Invoke("TryLogin", new object[] { user, password });
            // The unboxing cast expects an int in the first slot, so a result of another type
            // throws InvalidCastException instead of returning.
            return (int)results[0];
        }

        /// <summary>
        /// Returns one "file name|version" line per data file of the account.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/GetAllDataFilesVersions", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetAllDataFilesVersions(string user, string password)
        {
            object[] results = this.Invoke("GetAllDataFilesVersions", new object[] { user, password });
            return (string)results[0];
        }

        /// <summary>
        /// fileName picks the file; user and password travel with every call, because this client
        /// keeps no login state between calls.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/GetDataContent", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetDataContent(string user, string password, string fileName)
        {
            object[] results = this.Invoke("GetDataContent", new object[] { user, password, fileName });
            return (string)results[0];
        }

        /// <summary>
        /// The content comes as one line, with "%NewLine%" for each line break.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/SetDataContent", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void SetDataContent(string user, string password, string fileName, string content)
        {
            // No result is read, so success only means that Invoke threw no exception.
            this.Invoke("SetDataContent", new object[] { user, password, fileName, content });
        }

        /// <summary>
        /// Reports one recorder's state change; status and action go out as their member names, so
        /// renaming a member changes what the server receives.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/SendRecorderStatus", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void SendRecorderStatus(string user, string password, string hostId, int usbAddress, RecorderStatus status, RecorderAction action, string details)
        {
            // usbAddress is boxed as an int, and the enums keep their own types so that the
            // serializer writes them by name.
            this.Invoke("SendRecorderStatus", new object[] { user, password, hostId, usbAddress, status, action, details });
        }

        /// <summary>
        /// The caller's address as the server sees it.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/GetClientIP", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetClientIP()
        {
            // The operation takes no arguments, so an empty parameter array is sent.
            object[] results = this.Invoke("GetClientIP", new object[0]);
            return (string)results[0];
        }
    }

    /// <summary>
    /// Recorder states as reported by SendRecorderStatus; the XmlType namespace has to match the
    /// service's for the value to deserialize there.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public enum RecorderStatus
    {
        IDLE,
        PLAYING,
        PLAYING_PAUSED,
        RECORDING_PHONE,
        RECORDING_ROOM,
        RECORDING_PHONE_PAUSED,
        RECORDING_ROOM_PAUSED,
        CLOSED
    }

    /// <summary>
    /// Events paired with a RecorderStatus in one report; member order sets their numeric values,
    /// but only the names appear in the XML.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public enum RecorderAction
    {
        INITIALIZED,
        PLAY_START,
        PLAY_RESUME,
        PLAY_PAUSE,
        PLAY_END,
        RECORD_PHONE_START,
        RECORD_PHONE_RESUME,
        RECORD_PHONE_PAUSE,
        RECORD_PHONE_END,
        RECORD_ROOM_START,
        RECORD_ROOM_RESUME,
        RECORD_ROOM_PAUSE,
        RECORD_ROOM_END,
        CLOSING
    }
}
