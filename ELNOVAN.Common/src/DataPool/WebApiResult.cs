/*
 * Holds a bare status reply made of a success flag, an error code and an error description. It
 * raises PropertyChanged when a setter stores a different value and converts to and from JSON with
 * Newtonsoft.Json.
 */
#pragma warning disable // Disable all warnings

namespace ELNOVAN.Common.DataPool
{
	using System = global::System;

	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
	public class WebApiResult : global::System.ComponentModel.INotifyPropertyChanged
	{
	    /// <summary>
	    /// Successful is three-state. Null means the reply carried no flag, which is distinct from
	    /// false, so a test like Successful == true treats null as not successful, while Successful
	    /// != false treats it as successful.
	    /// </summary>
	    private bool? _successful;
	    private int? _errorCode;
	    private string _errorDescription;

	    [Newtonsoft.Json.JsonProperty("Successful", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public bool? Successful
	    {
	        get { return _successful; }
	        set 
	        {
	            // Setting false over null is a change and raises the event; setting false over
	            // false raises nothing.
	            if (_successful != value)
	            {
	                _successful = value;
	                RaisePropertyChanged();
	            }
	        }
	    }

	    [Newtonsoft.Json.JsonProperty("ErrorCode", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public int? ErrorCode
	    {
	        get { return _errorCode; }
	        set 
	        {
	            if (_errorCode != value)
	            {
	                _errorCode = value;
	                RaisePropertyChanged();
	            }
	        }
	    }

	    [Newtonsoft.Json.JsonProperty("ErrorDescription", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public string ErrorDescription
	    {
	        get { return _errorDescription; }
	        set 
	        {
	            if (_errorDescription != value)
	            {
	                _errorDescription = value;
	                RaisePropertyChanged();
	            }
	        }
	    }

	    public string ToJson() 
	    {
	        return Newtonsoft.Json.JsonConvert.SerializeObject(this);
	    }
	    
	    /// <summary>
	    /// A JSON object with none of the three keys yields an instance whose fields are all null.
	    /// </summary>
	    public static WebApiResult FromJson(string data)
	    {
	        return Newtonsoft.Json.JsonConvert.DeserializeObject<WebApiResult>(data);
	    }
	
	    public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

	    protected virtual void RaisePropertyChanged([global::System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
	    {
	        // Reading the event field once keeps the check and the invocation on the same
	        // delegate.
	        var handler = PropertyChanged;
	        if (handler != null)
	            handler(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
	    }
	}
}
