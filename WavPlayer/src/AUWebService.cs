/*
 * A SOAP client that fetches the file list for a project from the update service, either as a
 * blocking call or as an asynchronous call that raises GetFilesListCompleted. GetFilesListAsync
 * starts the call with InvokeAsync. OnGetFilesListOperationCompleted receives the result and wraps
 * it in GetFilesListCompletedEventArgs. The Result property of those arguments unwraps the string.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace WavPlayer.AUWebService
{
    /// <summary>
    /// SOAP client of the update service, in the shape wsdl.exe generates. The callers set Url
    /// from AutoUpdate/UpdateServer in the config file.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "Service1Soap", Namespace = "http://tempuri.org/")]
    public partial class Service1 : SoapHttpClientProtocol
    {
        /// <summary>
        /// Created on the first asynchronous call and reused for every later call, so all calls
        /// complete through the same handler.
        /// </summary>
        private SendOrPostCallback GetFilesListOperationCompleted;

        public event GetFilesListCompletedEventHandler GetFilesListCompleted;

        /// <summary>
        /// Returns one line per file of the project: "relative path,size,last write ticks,MD5".
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/GetFilesList", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetFilesList(string project)
        {
            object[] results = this.Invoke("GetFilesList", new object[] { project });
            // Invoke returns the response parts as an array, and the wrapped method's string
            // return value is its first element.
            return (string)results[0];
        }

        public void GetFilesListAsync(string project)
        {
            if (this.GetFilesListOperationCompleted == null)
            {
                this.GetFilesListOperationCompleted = new SendOrPostCallback(this.OnGetFilesListOperationCompleted);
            }
            this.InvokeAsync("GetFilesList", new object[] { project }, this.GetFilesListOperationCompleted, null);
        }

        private void OnGetFilesListOperationCompleted(object arg)
        {
            // When no handler is attached, the result and any error are dropped.
            if (this.GetFilesListCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                // The user state passed on is always null here, because GetFilesListAsync hands
                // null to InvokeAsync.
                this.GetFilesListCompleted(this, new GetFilesListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }

    public delegate void GetFilesListCompletedEventHandler(object sender, GetFilesListCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class GetFilesListCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetFilesListCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                // This throws when the call failed or was cancelled, so handlers should check
                // Error and Cancelled before reading Result.
                this.RaiseExceptionIfNecessary();
                return (string)this.results[0];
            }
        }
    }
}
