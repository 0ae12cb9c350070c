/*
 * Holds one animal inventory line as optional values: category, quantity, weight per piece, price
 * per unit with its unit type, an inventory id and a copy source, business year, product number,
 * and booking details such as document number, accounts, cost unit and amount. Each setter raises
 * PropertyChanged only when it stores a different value. ToJson and FromJson convert the object to
 * and from JSON through Newtonsoft.Json, using the JsonProperty names as keys. Because every value
 * may be null, null means "not set", and such values are left out of the JSON that ToJson writes.
 */
#pragma warning disable // Disable all warnings

namespace ELNOVAN.Common.DataPool
{
	using System = global::System;

	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
	public class AnimalInventoryItemModel : global::System.ComponentModel.INotifyPropertyChanged
	{
	    /// <summary>
	    /// Every backing field is nullable and starts as null, so a new instance reports each value
	    /// as unset until a setter or FromJson assigns it.
	    /// </summary>
	    private int? _animalCategory;
	    private double? _quantity;
	    private double? _weightPerPiece;
	    private double? _pricePerUnit;
	    private AnimalInventoryItemModelUnitType? _unitType;
	    private bool? _isIndicativePrice;
	    private System.Guid? _inventoryId;
	    private System.Guid? _copyFromInventoryId;
	    private bool? _isInitialInventory;
	    private int? _businessYear;
	    private int? _productNumber;
	    /// <summary>
	    /// String fields have no separate unset flag. Null and an empty string are distinct: only
	    /// null is dropped from JSON output, and "" is written as an empty string.
	    /// </summary>
	    private string _documentNumber;
	    private string _bookingText;
	    private string _account;
	    private string _contraAccount;
	    private string _costUnit;
	    private double? _amount;
	    private int? _lastUsedInYear;

	    /// <summary>
	    /// Required.Default lets the key be absent or null on input. NullValueHandling.Ignore drops
	    /// the key from ToJson output while the field is null, so an unset value is never written
	    /// as an explicit null.
	    /// </summary>
	    [Newtonsoft.Json.JsonProperty("AnimalCategory", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public int? AnimalCategory
	    {
	        get { return _animalCategory; }
	        set 
	        {
	            // The lifted != treats null and null as equal and treats null and a number as
	            // different. Writing the same value twice, or null over null, raises no event.
	            // Setting 5 over null, or null over 5, does raise one.
	            if (_animalCategory != value)
	            {
	                _animalCategory = value;
	                // CallerMemberName fills in "AnimalCategory" here, so the notification always
	                // matches the enclosing property's name, even after a rename.
	                RaisePropertyChanged();
	            }
	        }
	    }

	    [Newtonsoft.Json.JsonProperty("Quantity", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public double? Quantity
	    {
	        get { return _quantity; }
	        set 
	        {
	            // For double?, the comparison follows IEEE rules: NaN never equals NaN. Assigning
	            // double.NaN while the field already holds NaN therefore still counts as a change
	            // and raises the event every time.
	            if (_quantity != value)
	            {
	                _quantity = value;
	                RaisePropertyChanged();
	            }
	        }
	    }

	    [Newtonsoft.Json.JsonProperty("WeightPerPiece", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public double? WeightPerPiece
	    {
	        get { return _weightPerPiece; }
	        set 
	        {
	            if (_weightPerPiece != value)
	            {
	                _weightPerPiece = value;
	                RaisePropertyChanged();
	            }
	        }
	    }

	    [Newtonsoft.Json.JsonProperty("PricePerUnit", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public double? PricePerUnit
	    {
	        get { return _pricePerUnit; }
	        set 
	        {
	            if (_pricePerUnit != value)
	            {
	                _pricePerUnit = value;
	                RaisePropertyChanged();
	            }
	        }
	    }

	    /// <summary>
	    /// The StringEnumConverter on the next line writes UnitType as the enum member's name
	    /// instead of its number. Renaming an enum member therefore changes the JSON text and
	    /// affects reading JSON written earlier.
	    /// </summary>
	    [Newtonsoft.Json.JsonProperty("UnitType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
	    public AnimalInventoryItemModelUnitType? UnitType
	    {
	        get { return _unitType; }
	        set 
	        {
	            if (_unitType != value)
	            {
	                _unitType = value;
	                RaisePropertyChanged();
	            }
	        }
	    }

	    [Newtonsoft.Json.JsonProperty("IsIndicativePrice", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public bool? IsIndicativePrice
	    {
	        get { return _isIndicativePrice; }
	        set 
	        {
	            if (_isIndicativePrice != value)
	            {
	                _isIndicativePrice = value;
	                RaisePropertyChanged();
	            }
	        }
	    }

	    /// <summary>
	    /// Guid? compares by value, so assigning a Guid equal to the stored one leaves listeners
	    /// silent.
	    /// </summary>
	    [Newtonsoft.Json.JsonProperty("InventoryId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public System.Guid? InventoryId
	    {
	        get { return _inventoryId; }
	        set 
	        {
	            if (_inventoryId != value)
	            {
	                _inventoryId = value;
	                RaisePropertyChanged();
	            }
	        }
	    }

	    [Newtonsoft.Json.JsonProperty("CopyFromInventoryId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public System.Guid? CopyFromInventoryId
	    {
	        get { return _copyFromInventoryId; }
	        set 
	        {
	            if (_copyFromInventoryId != value)
	            {
	                _copyFromInventoryId = value;
	                RaisePropertyChanged();
	            }
	        }
	    }

	    [Newtonsoft.Json.JsonProperty("IsInitialInventory", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public bool? IsInitialInventory
	    {
	        get { return _isInitialInventory; }
	        set 
	        {
	            if (_isInitialInventory != value)
	            {
	                _isInitialInventory = value;
	                RaisePropertyChanged();
	            }
	        }
	    }

	    [Newtonsoft.Json.JsonProperty("BusinessYear", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public int? BusinessYear
	    {
	        get { return _businessYear; }
	        set 
	        {
	            if (_businessYear != value)
	            {
	                _businessYear = value;
	                RaisePropertyChanged();
	            }
	        }
	    }

	    [Newtonsoft.Json.JsonProperty("ProductNumber", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public int? ProductNumber
	    {
	        get { return _productNumber; }
	        set 
	        {
	            if (_productNumber != value)
	            {
	                _productNumber = value;
	                RaisePropertyChanged();
	            }
	        }
	    }

	    [Newtonsoft.Json.JsonProperty("DocumentNumber", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public string DocumentNumber
	    {
	        get { return _documentNumber; }
	        set 
	        {
	            // String != compares contents, not references. Assigning an equal string built
	            // elsewhere changes nothing and raises nothing, but a case change such as "abc" to
	            // "ABC" counts as a change.
	            if (_documentNumber != value)
	            {
	                _documentNumber = value;
	                RaisePropertyChanged();
	            }
	        }
	    }

	    [Newtonsoft.Json.JsonProperty("BookingText", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public string BookingText
	    {
	        get { return _bookingText; }
	        set 
	        {
	            if (_bookingText != value)
	            {
	                _bookingText = value;
	                RaisePropertyChanged();
	            }
	        }
	    }

	    [Newtonsoft.Json.JsonProperty("Account", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public string Account
	    {
	        get { return _account; }
	        set 
	        {
	            if (_account != value)
	            {
	                _account = value;
	                RaisePropertyChanged();
	            }
	        }
	    }

	    [Newtonsoft.Json.JsonProperty("ContraAccount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public string ContraAccount
	    {
	        get { return _contraAccount; }
	        set 
	        {
	            if (_contraAccount != value)
	            {
	                _contraAccount = value;
	                RaisePropertyChanged();
	            }
	        }
	    }

	    [Newtonsoft.Json.JsonProperty("CostUnit", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public string CostUnit
	    {
	        get { return _costUnit; }
	        set 
	        {
	            if (_costUnit != value)
	            {
	                _costUnit = value;
	                RaisePropertyChanged();
	            }
	        }
	    }

	    [Newtonsoft.Json.JsonProperty("Amount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public double? Amount
	    {
	        get { return _amount; }
	        set 
	        {
	            if (_amount != value)
	            {
	                _amount = value;
	                RaisePropertyChanged();
	            }
	        }
	    }

	    [Newtonsoft.Json.JsonProperty("LastUsedInYear", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public int? LastUsedInYear
	    {
	        get { return _lastUsedInYear; }
	        set 
	        {
	            if (_lastUsedInYear != value)
	            {
	                _lastUsedInYear = value;
	                RaisePropertyChanged();
	            }
	        }
	    }

	    /// <summary>
	    /// Uses Newtonsoft's default settings plus the attributes above. Keys come from the
	    /// JsonProperty names, null fields are omitted, and the PropertyChanged event is not
	    /// written.
	    /// </summary>
	    public string ToJson() 
	    {
	        return Newtonsoft.Json.JsonConvert.SerializeObject(this);
	    }
	    
	    /// <summary>
	    /// Creates a new instance and fills it through the public setters. Nothing has subscribed
	    /// to the new object yet, so those setter calls raise no events. Missing keys leave their
	    /// fields null, keys with no matching property are ignored under default settings, and the
	    /// JSON text null returns null instead of an object.
	    /// </summary>
	    public static AnimalInventoryItemModel FromJson(string data)
	    {
	        return Newtonsoft.Json.JsonConvert.DeserializeObject<AnimalInventoryItemModel>(data);
	    }
	
	    /// <summary>
	    /// Only RaisePropertyChanged invokes this event, once for each setter call that actually
	    /// changes a value.
	    /// </summary>
	    public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

	    /// <summary>
	    /// Virtual, so a subclass can intercept or reroute notifications. A caller passing an
	    /// explicit name overrides the CallerMemberName default.
	    /// </summary>
	    protected virtual void RaisePropertyChanged([global::System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
	    {
	        // Copying the delegate into a local first means that if the last handler unsubscribes
	        // on another thread between the null check and the call, the call still uses the
	        // non-null copy.
	        var handler = PropertyChanged;
	        // With no subscribers the delegate is null, and the method returns without allocating
	        // PropertyChangedEventArgs.
	        if (handler != null)
	            handler(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
	    }
	}
}
