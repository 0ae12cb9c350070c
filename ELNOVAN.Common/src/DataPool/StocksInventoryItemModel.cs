namespace ELNOVAN.Common.DataPool
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class StocksInventoryItemModel : System.ComponentModel.INotifyPropertyChanged
    {
        private System.Nullable<double> _quantity;
        private System.Nullable<double> _weightPerPiece;
        private System.Nullable<double> _pricePerUnit;
        private System.Nullable<int> _unitType;
        private System.Nullable<bool> _isIndicativePrice;
        private System.Nullable<System.Guid> _inventoryId;
        private System.Nullable<System.Guid> _copyFromInventoryId;
        private System.Nullable<bool> _isInitialInventory;
        private System.Nullable<int> _businessYear;
        private System.Nullable<int> _productNumber;
        private string _documentNumber;
        private string _bookingText;
        private string _account;
        private string _contraAccount;
        private string _costUnit;
        private System.Nullable<double> _amount;
        private System.Nullable<int> _lastUsedInYear;

        [Newtonsoft.Json.JsonProperty("Quantity", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<double> Quantity
        {
            get { return _quantity; }
            
            set 
            {
                if (_quantity != value)
                {
                    _quantity = value;
                    RaisePropertyChanged();
                }
            }
        }

        [Newtonsoft.Json.JsonProperty("WeightPerPiece", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<double> WeightPerPiece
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
        public System.Nullable<double> PricePerUnit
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

        [Newtonsoft.Json.JsonProperty("UnitType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<int> UnitType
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
        public System.Nullable<bool> IsIndicativePrice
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

        [Newtonsoft.Json.JsonProperty("InventoryId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<System.Guid> InventoryId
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
        public System.Nullable<System.Guid> CopyFromInventoryId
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
        public System.Nullable<bool> IsInitialInventory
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
        public System.Nullable<int> BusinessYear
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
        public System.Nullable<int> ProductNumber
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
        public System.Nullable<double> Amount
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
        public System.Nullable<int> LastUsedInYear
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


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static StocksInventoryItemModel FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<StocksInventoryItemModel>(data);
        }
    
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }

}
