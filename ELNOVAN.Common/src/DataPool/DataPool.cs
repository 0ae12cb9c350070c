namespace ELNOVAN.Common.DataPool {
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
    public class CostUnitModel : System.ComponentModel.INotifyPropertyChanged {
        
        private int? _mainGroup;
        
        private int? _subGroup;
        
        private bool? _active;
        
        private string _account;
        
        private string _description;
        
        [Newtonsoft.Json.JsonPropertyAttribute("MainGroup", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MainGroup {
            get {
                return this._mainGroup;
            }
            set {
                if ((this._mainGroup != value)) {
                    this._mainGroup = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("SubGroup", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SubGroup {
            get {
                return this._subGroup;
            }
            set {
                if ((this._subGroup != value)) {
                    this._subGroup = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("Active", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Active {
            get {
                return this._active;
            }
            set {
                if ((this._active != value)) {
                    this._active = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("Account", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Account {
            get {
                return this._account;
            }
            set {
                if ((this._account != value)) {
                    this._account = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("Description", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Description {
            get {
                return this._description;
            }
            set {
                if ((this._description != value)) {
                    this._description = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static CostUnitModel FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<CostUnitModel>(data);
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected virtual void RaisePropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null) {
            System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
            if ((handler != null)) {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DeliveryModel : System.ComponentModel.INotifyPropertyChanged {
        
        private System.Collections.ObjectModel.ObservableCollection<DeliveryItemModel> _deliveryItems;
        
        private System.Guid? _appKey;
        
        private int? _mandantNumber;
        
        private int? _officeNumber;
        
        private int? _year;
        
        [Newtonsoft.Json.JsonPropertyAttribute("DeliveryItems", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<DeliveryItemModel> DeliveryItems {
            get {
                return this._deliveryItems;
            }
            set {
                if ((this._deliveryItems != value)) {
                    this._deliveryItems = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("AppKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid? AppKey {
            get {
                return this._appKey;
            }
            set {
                if ((this._appKey != value)) {
                    this._appKey = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("MandantNumber", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MandantNumber {
            get {
                return this._mandantNumber;
            }
            set {
                if ((this._mandantNumber != value)) {
                    this._mandantNumber = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("OfficeNumber", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? OfficeNumber {
            get {
                return this._officeNumber;
            }
            set {
                if ((this._officeNumber != value)) {
                    this._officeNumber = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("Year", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Year {
            get {
                return this._year;
            }
            set {
                if ((this._year != value)) {
                    this._year = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static DeliveryModel FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<DeliveryModel>(data);
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected virtual void RaisePropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null) {
            System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
            if ((handler != null)) {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DeliveryItemModel : System.ComponentModel.INotifyPropertyChanged {
        
        private string _description;
        
        private string _costUnit1;
        
        private string _costUnit2;
        
        private string _nominalAccount1;
        
        private string _nominalAccount2;
        
        private string _brokerageAccount;
        
        private double? _amount;
        
        [Newtonsoft.Json.JsonPropertyAttribute("Description", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Description {
            get {
                return this._description;
            }
            set {
                if ((this._description != value)) {
                    this._description = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("CostUnit1", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CostUnit1 {
            get {
                return this._costUnit1;
            }
            set {
                if ((this._costUnit1 != value)) {
                    this._costUnit1 = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("CostUnit2", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CostUnit2 {
            get {
                return this._costUnit2;
            }
            set {
                if ((this._costUnit2 != value)) {
                    this._costUnit2 = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("NominalAccount1", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string NominalAccount1 {
            get {
                return this._nominalAccount1;
            }
            set {
                if ((this._nominalAccount1 != value)) {
                    this._nominalAccount1 = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("NominalAccount2", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string NominalAccount2 {
            get {
                return this._nominalAccount2;
            }
            set {
                if ((this._nominalAccount2 != value)) {
                    this._nominalAccount2 = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("BrokerageAccount", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string BrokerageAccount {
            get {
                return this._brokerageAccount;
            }
            set {
                if ((this._brokerageAccount != value)) {
                    this._brokerageAccount = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("Amount", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Amount {
            get {
                return this._amount;
            }
            set {
                if ((this._amount != value)) {
                    this._amount = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static DeliveryItemModel FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<DeliveryItemModel>(data);
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected virtual void RaisePropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null) {
            System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
            if ((handler != null)) {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DemandsInventoryModel : System.ComponentModel.INotifyPropertyChanged {
        
        private System.Collections.ObjectModel.ObservableCollection<DemandsInventoryItemModel> _demandsInventoryItems;
        
        private System.Guid? _appKey;
        
        private int? _mandantNumber;
        
        private int? _officeNumber;
        
        private int? _year;
        
        [Newtonsoft.Json.JsonPropertyAttribute("DemandsInventoryItems", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<DemandsInventoryItemModel> DemandsInventoryItems {
            get {
                return this._demandsInventoryItems;
            }
            set {
                if ((this._demandsInventoryItems != value)) {
                    this._demandsInventoryItems = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("AppKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid? AppKey {
            get {
                return this._appKey;
            }
            set {
                if ((this._appKey != value)) {
                    this._appKey = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("MandantNumber", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MandantNumber {
            get {
                return this._mandantNumber;
            }
            set {
                if ((this._mandantNumber != value)) {
                    this._mandantNumber = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("OfficeNumber", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? OfficeNumber {
            get {
                return this._officeNumber;
            }
            set {
                if ((this._officeNumber != value)) {
                    this._officeNumber = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("Year", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Year {
            get {
                return this._year;
            }
            set {
                if ((this._year != value)) {
                    this._year = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static DemandsInventoryModel FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<DemandsInventoryModel>(data);
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected virtual void RaisePropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null) {
            System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
            if ((handler != null)) {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DemandsInventoryItemModel : System.ComponentModel.INotifyPropertyChanged {
        
        private double? _quantity;
        
        private double? _weightPerPiece;
        
        private double? _pricePerUnit;
        
        private int? _unitType;
        
        private bool? _isIndicativePrice;
        
        private System.Guid? _inventoryId;
        
        private System.Guid? _copyFromInventoryId;
        
        private bool? _isInitialInventory;
        
        private int? _businessYear;
        
        private int? _productNumber;
        
        private string _documentNumber;
        
        private string _bookingText;
        
        private string _account;
        
        private string _contraAccount;
        
        private string _costUnit;
        
        private double? _amount;
        
        private int? _lastUsedInYear;
        
        [Newtonsoft.Json.JsonPropertyAttribute("Quantity", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Quantity {
            get {
                return this._quantity;
            }
            set {
                if ((this._quantity != value)) {
                    this._quantity = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("WeightPerPiece", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? WeightPerPiece {
            get {
                return this._weightPerPiece;
            }
            set {
                if ((this._weightPerPiece != value)) {
                    this._weightPerPiece = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("PricePerUnit", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? PricePerUnit {
            get {
                return this._pricePerUnit;
            }
            set {
                if ((this._pricePerUnit != value)) {
                    this._pricePerUnit = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("UnitType", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? UnitType {
            get {
                return this._unitType;
            }
            set {
                if ((this._unitType != value)) {
                    this._unitType = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("IsIndicativePrice", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsIndicativePrice {
            get {
                return this._isIndicativePrice;
            }
            set {
                if ((this._isIndicativePrice != value)) {
                    this._isIndicativePrice = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("InventoryId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid? InventoryId {
            get {
                return this._inventoryId;
            }
            set {
                if ((this._inventoryId != value)) {
                    this._inventoryId = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("CopyFromInventoryId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid? CopyFromInventoryId {
            get {
                return this._copyFromInventoryId;
            }
            set {
                if ((this._copyFromInventoryId != value)) {
                    this._copyFromInventoryId = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("IsInitialInventory", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsInitialInventory {
            get {
                return this._isInitialInventory;
            }
            set {
                if ((this._isInitialInventory != value)) {
                    this._isInitialInventory = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("BusinessYear", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? BusinessYear {
            get {
                return this._businessYear;
            }
            set {
                if ((this._businessYear != value)) {
                    this._businessYear = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("ProductNumber", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ProductNumber {
            get {
                return this._productNumber;
            }
            set {
                if ((this._productNumber != value)) {
                    this._productNumber = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("DocumentNumber", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DocumentNumber {
            get {
                return this._documentNumber;
            }
            set {
                if ((this._documentNumber != value)) {
                    this._documentNumber = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("BookingText", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string BookingText {
            get {
                return this._bookingText;
            }
            set {
                if ((this._bookingText != value)) {
                    this._bookingText = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("Account", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Account {
            get {
                return this._account;
            }
            set {
                if ((this._account != value)) {
                    this._account = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("ContraAccount", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ContraAccount {
            get {
                return this._contraAccount;
            }
            set {
                if ((this._contraAccount != value)) {
                    this._contraAccount = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("CostUnit", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CostUnit {
            get {
                return this._costUnit;
            }
            set {
                if ((this._costUnit != value)) {
                    this._costUnit = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("Amount", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Amount {
            get {
                return this._amount;
            }
            set {
                if ((this._amount != value)) {
                    this._amount = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("LastUsedInYear", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LastUsedInYear {
            get {
                return this._lastUsedInYear;
            }
            set {
                if ((this._lastUsedInYear != value)) {
                    this._lastUsedInYear = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static DemandsInventoryItemModel FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<DemandsInventoryItemModel>(data);
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected virtual void RaisePropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null) {
            System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
            if ((handler != null)) {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
