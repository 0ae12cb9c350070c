/*
 * Carries a reply holding a list of AnimalInventoryItemModel objects together with Successful,
 * ErrorCode and ErrorDescription status values. It notifies listeners through PropertyChanged on
 * each change and converts to and from JSON with Newtonsoft.Json. The code sets no rule linking
 * the status to the list, so any combination is accepted.
 */
#pragma warning disable // Disable all warnings

namespace ELNOVAN.Common.DataPool
{
	using System = global::System;

	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
	public class GetAnimalInventoryResponse : global::System.ComponentModel.INotifyPropertyChanged
	{
	    /// <summary>
	    /// Elements are read and written using the item type's own attributes, so UnitType inside
	    /// each element appears as an enum name.
	    /// </summary>
	    private global::System.Collections.ObjectModel.ObservableCollection<AnimalInventoryItemModel> _animalInventoryItems;
	    /// <summary>
	    /// Successful has three states. Null, which is what a missing key produces, is neither true
	    /// nor false, so checks such as Successful == true and Successful != false treat it
	    /// differently.
	    /// </summary>
	    private bool? _successful;
	    private int? _errorCode;
	    private string _errorDescription;

	    [Newtonsoft.Json.JsonProperty("AnimalInventoryItems", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public global::System.Collections.ObjectModel.ObservableCollection<AnimalInventoryItemModel> AnimalInventoryItems
	    {
	        get { return _animalInventoryItems; }
	        set 
	        {
	            // Reference comparison: only assigning a different collection instance notifies,
	            // not changes to the items inside it.
	            if (_animalInventoryItems != value)
	            {
	                _animalInventoryItems = value;
	                RaisePropertyChanged();
	            }
	        }
	    }

	    [Newtonsoft.Json.JsonProperty("Successful", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public bool? Successful
	    {
	        get { return _successful; }
	        set 
	        {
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
	    /// A JSON object without an AnimalInventoryItems key leaves the list null rather than
	    /// empty, so callers iterating it must handle null.
	    /// </summary>
	    public static GetAnimalInventoryResponse FromJson(string data)
	    {
	        return Newtonsoft.Json.JsonConvert.DeserializeObject<GetAnimalInventoryResponse>(data);
	    }
	
	    public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

	    protected virtual void RaisePropertyChanged([global::System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
	    {
	        // The local copy keeps a concurrent unsubscribe from turning the checked delegate into
	        // null before the call.
	        var handler = PropertyChanged;
	        if (handler != null)
	            handler(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
	    }
	}
}
