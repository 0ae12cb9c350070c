/*
 * Bundles a collection of CostUnitModel items with the app key, mandant number, office number and
 * year they belong to. Each setter raises PropertyChanged when it stores a different value, and
 * the whole object, items included, converts to and from JSON through Newtonsoft.Json. Only
 * replacing the collection notifies here; changes inside it are reported by the collection itself.
 */
#pragma warning disable // Disable all warnings

namespace ELNOVAN.Common.DataPool
{
	using System = global::System;

	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
	public class CostUnitsModel : global::System.ComponentModel.INotifyPropertyChanged
	{
	    /// <summary>
	    /// Null until assigned or read from JSON containing a CostUnits key. Callers adding items
	    /// to a new instance need to create the collection first.
	    /// </summary>
	    private global::System.Collections.ObjectModel.ObservableCollection<CostUnitModel> _costUnits;
	    private System.Guid? _appKey;
	    private int? _mandantNumber;
	    private int? _officeNumber;
	    private int? _year;

	    [Newtonsoft.Json.JsonProperty("CostUnits", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public global::System.Collections.ObjectModel.ObservableCollection<CostUnitModel> CostUnits
	    {
	        get { return _costUnits; }
	        set 
	        {
	            // Compares collection references, not contents: replacing the collection with a
	            // new one holding the same items still raises the event.
	            if (_costUnits != value)
	            {
	                _costUnits = value;
	                RaisePropertyChanged();
	            }
	        }
	    }

	    /// <summary>
	    /// AppKey is compared by Guid value, so assigning an equal Guid leaves listeners silent.
	    /// Like the three numbers below, it is dropped from the JSON while null.
	    /// </summary>
	    [Newtonsoft.Json.JsonProperty("AppKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public System.Guid? AppKey
	    {
	        get { return _appKey; }
	        set 
	        {
	            if (_appKey != value)
	            {
	                _appKey = value;
	                RaisePropertyChanged();
	            }
	        }
	    }

	    [Newtonsoft.Json.JsonProperty("MandantNumber", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public int? MandantNumber
	    {
	        get { return _mandantNumber; }
	        set 
	        {
	            if (_mandantNumber != value)
	            {
	                _mandantNumber = value;
	                RaisePropertyChanged();
	            }
	        }
	    }

	    [Newtonsoft.Json.JsonProperty("OfficeNumber", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public int? OfficeNumber
	    {
	        get { return _officeNumber; }
	        set 
	        {
	            if (_officeNumber != value)
	            {
	                _officeNumber = value;
	                RaisePropertyChanged();
	            }
	        }
	    }

	    [Newtonsoft.Json.JsonProperty("Year", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public int? Year
	    {
	        get { return _year; }
	        set 
	        {
	            if (_year != value)
	            {
	                _year = value;
	                RaisePropertyChanged();
	            }
	        }
	    }

	    /// <summary>
	    /// A null CostUnits is left out, while an empty collection is written as an empty array.
	    /// Readers can use this to tell "not sent" from "none".
	    /// </summary>
	    public string ToJson() 
	    {
	        return Newtonsoft.Json.JsonConvert.SerializeObject(this);
	    }
	    
	    /// <summary>
	    /// Returns null for the JSON literal null. Otherwise each element of the CostUnits array
	    /// becomes a CostUnitModel in a new collection, which is assigned through the setter.
	    /// </summary>
	    public static CostUnitsModel FromJson(string data)
	    {
	        return Newtonsoft.Json.JsonConvert.DeserializeObject<CostUnitsModel>(data);
	    }
	
	    public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

	    protected virtual void RaisePropertyChanged([global::System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
	    {
	        // Taking a local copy keeps the invocation on the delegate that passed the null check.
	        var handler = PropertyChanged;
	        if (handler != null)
	            handler(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
	    }
	}
}
