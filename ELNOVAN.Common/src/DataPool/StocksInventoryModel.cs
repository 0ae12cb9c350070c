namespace ELNOVAN.Common.DataPool
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class StocksInventoryModel : System.ComponentModel.INotifyPropertyChanged
    {
        private System.Collections.ObjectModel.ObservableCollection<StocksInventoryItemModel> _stocksInventoryItems;
        private System.Nullable<System.Guid> _appKey;
        private System.Nullable<int> _mandantNumber;
        private System.Nullable<int> _officeNumber;
        private System.Nullable<int> _year;

        [Newtonsoft.Json.JsonProperty("StocksInventoryItems", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<StocksInventoryItemModel> StocksInventoryItems
        {
            get { return _stocksInventoryItems; }
            
            set 
            {
                if (_stocksInventoryItems != value)
                {
                    _stocksInventoryItems = value;
                    RaisePropertyChanged();
                }
            }
        }

        [Newtonsoft.Json.JsonProperty("AppKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<System.Guid> AppKey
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
        public System.Nullable<int> MandantNumber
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
        public System.Nullable<int> OfficeNumber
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
        public System.Nullable<int> Year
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
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static StocksInventoryModel FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<StocksInventoryModel>(data);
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
