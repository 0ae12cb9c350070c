/*
 * Holds one cost journal line as optional values: an analytical id, a cost unit account, debit and
 * credit amounts and a description. Each setter raises PropertyChanged when it stores a different
 * value, and ToJson and FromJson map the object to and from JSON via Newtonsoft.Json. Nothing in
 * the code links Debit and Credit, so both, either or neither may hold a value.
 */
#pragma warning disable // Disable all warnings

namespace ELNOVAN.Common.DataPool
{
	using System = global::System;

	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
	public class CostJournalEntryModel : global::System.ComponentModel.INotifyPropertyChanged
	{
	    private int? _analyticalId;
	    private string _costUnitAccount;
	    private double? _debit;
	    private double? _credit;
	    private string _description;

	    /// <summary>
	    /// Null values are omitted when serializing. An entry with only Debit set produces JSON
	    /// without a Credit key, and reading that JSON back leaves Credit null.
	    /// </summary>
	    [Newtonsoft.Json.JsonProperty("AnalyticalId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public int? AnalyticalId
	    {
	        get { return _analyticalId; }
	        set 
	        {
	            if (_analyticalId != value)
	            {
	                _analyticalId = value;
	                RaisePropertyChanged();
	            }
	        }
	    }

	    [Newtonsoft.Json.JsonProperty("CostUnitAccount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public string CostUnitAccount
	    {
	        get { return _costUnitAccount; }
	        set 
	        {
	            if (_costUnitAccount != value)
	            {
	                _costUnitAccount = value;
	                RaisePropertyChanged();
	            }
	        }
	    }

	    [Newtonsoft.Json.JsonProperty("Debit", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public double? Debit
	    {
	        get { return _debit; }
	        set 
	        {
	            // Setting Debit from null to 0 counts as a change and raises the event, because
	            // null and 0 compare unequal. Setting 0 over 0 raises nothing.
	            if (_debit != value)
	            {
	                _debit = value;
	                RaisePropertyChanged();
	            }
	        }
	    }

	    [Newtonsoft.Json.JsonProperty("Credit", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public double? Credit
	    {
	        get { return _credit; }
	        set 
	        {
	            if (_credit != value)
	            {
	                _credit = value;
	                RaisePropertyChanged();
	            }
	        }
	    }

	    [Newtonsoft.Json.JsonProperty("Description", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public string Description
	    {
	        get { return _description; }
	        set 
	        {
	            if (_description != value)
	            {
	                _description = value;
	                RaisePropertyChanged();
	            }
	        }
	    }

	    /// <summary>
	    /// Writes only the non-null values, under the key names from the JsonProperty attributes.
	    /// </summary>
	    public string ToJson() 
	    {
	        return Newtonsoft.Json.JsonConvert.SerializeObject(this);
	    }
	    
	    /// <summary>
	    /// Returns a new entry filled through the setters. Absent keys stay null, and keys matching
	    /// no JsonProperty name are ignored under default settings.
	    /// </summary>
	    public static CostJournalEntryModel FromJson(string data)
	    {
	        return Newtonsoft.Json.JsonConvert.DeserializeObject<CostJournalEntryModel>(data);
	    }
	
	    public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

	    protected virtual void RaisePropertyChanged([global::System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
	    {
	        // The local copy keeps the null check and the invocation on the same delegate, even if
	        // handlers are added or removed concurrently.
	        var handler = PropertyChanged;
	        if (handler != null)
	            handler(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
	    }
	}
}
