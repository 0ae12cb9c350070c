/*
 * Groups cost journal entries under one app key, mandant number, office number and year, and
 * converts the whole batch, entries included, to and from JSON with Newtonsoft.Json. Each setter
 * raises PropertyChanged when its value changes. The entries collection is observed only as a
 * reference. Adding or removing entries is reported through the collection's own
 * CollectionChanged, not through this object.
 */
#pragma warning disable // Disable all warnings

namespace ELNOVAN.Common.DataPool
{
	using System = global::System;

	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
	public class CostJournalModel : global::System.ComponentModel.INotifyPropertyChanged
	{
	    /// <summary>
	    /// Starts as null, not as an empty collection. Code that adds entries to a new instance
	    /// must assign a collection first, and FromJson leaves the field null when the key is
	    /// absent.
	    /// </summary>
	    private global::System.Collections.ObjectModel.ObservableCollection<CostJournalEntryModel> _costJournalEntries;
	    private System.Guid? _appKey;
	    private int? _mandantNumber;
	    private int? _officeNumber;
	    private int? _year;

	    [Newtonsoft.Json.JsonProperty("CostJournalEntries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public global::System.Collections.ObjectModel.ObservableCollection<CostJournalEntryModel> CostJournalEntries
	    {
	        get { return _costJournalEntries; }
	        set 
	        {
	            // For the collection, != is reference comparison. Assigning a different collection
	            // with identical entries still raises the event, while reassigning the same
	            // instance does not.
	            if (_costJournalEntries != value)
	            {
	                _costJournalEntries = value;
	                RaisePropertyChanged();
	            }
	        }
	    }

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

	    /// <summary>
	    /// MandantNumber, OfficeNumber and Year follow the same nullable rule: null over null is no
	    /// change, and any number over null is a change.
	    /// </summary>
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

	    public string ToJson() 
	    {
	        // Writes the entries as a nested JSON array in collection order. A null collection is
	        // omitted entirely, whereas an empty one is written as an empty array.
	        return Newtonsoft.Json.JsonConvert.SerializeObject(this);
	    }
	    
	    /// <summary>
	    /// When the key is present, creates an ObservableCollection holding one
	    /// CostJournalEntryModel per array element. This happens before any handler can subscribe
	    /// to the new object.
	    /// </summary>
	    public static CostJournalModel FromJson(string data)
	    {
	        return Newtonsoft.Json.JsonConvert.DeserializeObject<CostJournalModel>(data);
	    }
	
	    public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

	    protected virtual void RaisePropertyChanged([global::System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
	    {
	        // Reading the field once means the check and the call below always see the same
	        // delegate.
	        var handler = PropertyChanged;
	        if (handler != null)
	            handler(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
	    }
	}
}
