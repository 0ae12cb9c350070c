namespace ELNOVAN.Common.DataPool
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class PlotItemModel : System.ComponentModel.INotifyPropertyChanged
    {
        private string _commune;
        private System.Nullable<int> _kanton;
        private System.Nullable<int> _contractType;
        private string _plotName;
        private System.Nullable<double> _plotSurface;
        private System.Nullable<double> _taxValue;
        private System.Nullable<double> _leaseSurface;
        private System.Nullable<double> _leaseRent;

        [Newtonsoft.Json.JsonProperty("Commune", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Commune
        {
            get { return _commune; }
            
            set 
            {
                if (_commune != value)
                {
                    _commune = value;
                    RaisePropertyChanged();
                }
            }
        }

        [Newtonsoft.Json.JsonProperty("Kanton", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<int> Kanton
        {
            get { return _kanton; }
            
            set 
            {
                if (_kanton != value)
                {
                    _kanton = value;
                    RaisePropertyChanged();
                }
            }
        }

        [Newtonsoft.Json.JsonProperty("ContractType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<int> ContractType
        {
            get { return _contractType; }
            
            set 
            {
                if (_contractType != value)
                {
                    _contractType = value;
                    RaisePropertyChanged();
                }
            }
        }

        [Newtonsoft.Json.JsonProperty("PlotName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PlotName
        {
            get { return _plotName; }
            
            set 
            {
                if (_plotName != value)
                {
                    _plotName = value;
                    RaisePropertyChanged();
                }
            }
        }

        [Newtonsoft.Json.JsonProperty("PlotSurface", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<double> PlotSurface
        {
            get { return _plotSurface; }
            
            set 
            {
                if (_plotSurface != value)
                {
                    _plotSurface = value;
                    RaisePropertyChanged();
                }
            }
        }

        [Newtonsoft.Json.JsonProperty("TaxValue", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<double> TaxValue
        {
            get { return _taxValue; }
            
            set 
            {
                if (_taxValue != value)
                {
                    _taxValue = value;
                    RaisePropertyChanged();
                }
            }
        }

        [Newtonsoft.Json.JsonProperty("LeaseSurface", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<double> LeaseSurface
        {
            get { return _leaseSurface; }
            
            set 
            {
                if (_leaseSurface != value)
                {
                    _leaseSurface = value;
                    RaisePropertyChanged();
                }
            }
        }

        [Newtonsoft.Json.JsonProperty("LeaseRent", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<double> LeaseRent
        {
            get { return _leaseRent; }
            
            set 
            {
                if (_leaseRent != value)
                {
                    _leaseRent = value;
                    RaisePropertyChanged();
                }
            }
        }


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static PlotItemModel FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<PlotItemModel>(data);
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
