namespace ELNOVAN.Common.DataPool
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class GetPlotResponse : System.ComponentModel.INotifyPropertyChanged
    {
        private System.Collections.ObjectModel.ObservableCollection<PlotItemModel> _plotItems;
        private System.Nullable<bool> _successful;
        private System.Nullable<int> _errorCode;
        private string _errorDescription;

        [Newtonsoft.Json.JsonProperty("PlotItems", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<PlotItemModel> PlotItems
        {
            get { return _plotItems; }
            
            set 
            {
                if (_plotItems != value)
                {
                    _plotItems = value;
                    RaisePropertyChanged();
                }
            }
        }

        [Newtonsoft.Json.JsonProperty("Successful", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<bool> Successful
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
        public System.Nullable<int> ErrorCode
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

        public static GetPlotResponse FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GetPlotResponse>(data);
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
