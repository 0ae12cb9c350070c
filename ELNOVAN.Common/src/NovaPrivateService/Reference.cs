#pragma warning disable 1591

using System.Linq;

namespace ELNOVAN.Common.NovaPrivateService {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MetaDataIntDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class MetaDataIntDTO : ELNOVAN.Common.NovaPrivateService.MetaDataBaseDTO, System.ComponentModel.IDataErrorInfo {
        
        private System.Nullable<int> commitValueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> DataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int MaximumField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int MinimumField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SecondLabelField;

        /// <remarks/>
        public System.Nullable<int> CommitValue {
            get {
                return this.commitValueField;
            }
            set {
                if ((this.commitValueField.Equals(value) != true)) {
                    this.commitValueField = value;
                    this.RaisePropertyChanged("CommitValue");
                }
            }
        }

        /// <remarks/>
        public override async System.Threading.Tasks.Task<TResult> AcceptAsync<TResult, TParam>(Common.Banking.ClxNova.IMetaDataVisitor<TParam, TResult> v, TParam p) {
            return await v.HandleIntAsync(this, p);
        }

        /// <remarks/>
        public string Error {
            get { return null; }
        }

        /// <remarks/>
        public string this[string columnName] {
            get {
                string result = null;
                switch (columnName) {
                case "HasRequiredData":
                    this.RaisePropertyChanged("Data");
                    break;
                case "Data":
                    HasValue = Data.HasValue;
                    RaisePropertyChanged("CommitValue");
                    if (!Data.HasValue) {
                        if (!IsOptional)
                            result = Common.Localization.BankingLocalization.ErrorNoValue;
                        else
                            result = ValidationError;
                    }
                    else if (Data.Value < Minimum)
                        result = string.Format(Common.Localization.BankingLocalization.ErrorRangeMin, Minimum.ToString("D"));
                    else if (Data.Value > Maximum)
                        result = string.Format(Common.Localization.BankingLocalization.ErrorRangeMax, Maximum.ToString("D"));
                    else
                        result = ValidationError;
                    break;
                case "CommitValue":
                    if (string.IsNullOrWhiteSpace(SecondLabel))
                        result = null;
                    else if (Data != CommitValue)
                        result = Common.Localization.BankingLocalization.ErrorMismatch;
                    else
                        result = null;
                    break;
                default:
                    break;
                }

                return result;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> Data {
            get {
                return this.DataField;
            }
            set {
                if ((this.DataField.Equals(value) != true)) {
                    this.DataField = value;
                    this.RaisePropertyChanged("Data");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Maximum {
            get {
                return this.MaximumField;
            }
            set {
                if ((this.MaximumField.Equals(value) != true)) {
                    this.MaximumField = value;
                    this.RaisePropertyChanged("Maximum");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Minimum {
            get {
                return this.MinimumField;
            }
            set {
                if ((this.MinimumField.Equals(value) != true)) {
                    this.MinimumField = value;
                    this.RaisePropertyChanged("Minimum");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SecondLabel {
            get {
                return this.SecondLabelField;
            }
            set {
                if ((object.ReferenceEquals(this.SecondLabelField, value) != true)) {
                    this.SecondLabelField = value;
                    this.RaisePropertyChanged("SecondLabel");
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MetaDataPageDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class MetaDataPageDTO : ELNOVAN.Common.NovaPrivateService.DataContractBase {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int AutoReloadTimeField;
        
        private bool HasValidationErrorsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ELNOVAN.Common.NovaPrivateService.MetaDataBaseDTO[] ItemsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PageNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TitleField;

        public T FindMetaData<T>(string propName) where T : MetaDataBaseDTO {
            var iPos = propName.IndexOf('#');
            if(iPos == -1) {
                var item = Items.FirstOrDefault(it => it.PropertyName == propName);
                if(item == null)
                    return null;
                return item as T;
            } else {
                var container = Items.FirstOrDefault(it => it.PropertyName == propName.Substring(0, iPos));
                if(container == null)
                    return null;
                return container.FindMetaData<T>(propName.Substring(iPos + 1));
            }
        }    

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int AutoReloadTime {
            get {
                return this.AutoReloadTimeField;
            }
            set {
                if ((this.AutoReloadTimeField.Equals(value) != true)) {
                    this.AutoReloadTimeField = value;
                    this.RaisePropertyChanged("AutoReloadTime");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool HasValidationErrors {
            get {
                return this.HasValidationErrorsField;
            }
            set {
                if ((this.HasValidationErrorsField.Equals(value) != true)) {
                    this.HasValidationErrorsField = value;
                    this.RaisePropertyChanged("HasValidationErrors");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ELNOVAN.Common.NovaPrivateService.MetaDataBaseDTO[] Items {
            get {
                return this.ItemsField;
            }
            set {
                if ((object.ReferenceEquals(this.ItemsField, value) != true)) {
                    this.ItemsField = value;
                    this.RaisePropertyChanged("Items");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PageName {
            get {
                return this.PageNameField;
            }
            set {
                if ((object.ReferenceEquals(this.PageNameField, value) != true)) {
                    this.PageNameField = value;
                    this.RaisePropertyChanged("PageName");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Title {
            get {
                return this.TitleField;
            }
            set {
                if ((object.ReferenceEquals(this.TitleField, value) != true)) {
                    this.TitleField = value;
                    this.RaisePropertyChanged("Title");
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MetaDataPasswordDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class MetaDataPasswordDTO : ELNOVAN.Common.NovaPrivateService.MetaDataStringDTO, System.ComponentModel.IDataErrorInfo {

        /// <remarks/>
        public override async System.Threading.Tasks.Task<TReturn> AcceptAsync<TReturn, TParam>(Common.Banking.ClxNova.IMetaDataVisitor<TParam, TReturn> v, TParam p) {
            return await v.HandlePasswordAsync(this, p);
        }

        /// <remarks/>
        public string Error {
            get { return null; }
        }

        /// <remarks/>
        public string this[string columnName] {
            get {
                string result = null;
                switch (columnName) {
                case "HasRequiredData":
                    this.RaisePropertyChanged("Data");
                    break;
                case "Data":
                    HasValue = !string.IsNullOrWhiteSpace(Data);
                    RaisePropertyChanged("CommitValue");
                    if (string.IsNullOrWhiteSpace(Data)) {
                        if (!IsOptional && HasRequiredData)
                            result = Common.Localization.BankingLocalization.ErrorNoValue;
                        else
                            result = ValidationError;
                    }
                    else if(!string.IsNullOrWhiteSpace(RegEx)) {
                        var rx = new System.Text.RegularExpressions.Regex(RegEx);
                        if(rx.Match(Data).Success) {
                            if(Data.Length < MinimumLength)
                                result = string.Format(Common.Localization.BankingLocalization.ErrorTooShort, MinimumLength.ToString("D"));
                            else if (MaximumLength > 0 && Data.Length > MaximumLength)
                                result = string.Format(Common.Localization.BankingLocalization.ErrorTooLong, MaximumLength.ToString("D"));
                            else
                                result = ValidationError;
                        }
                        else
                            result = Common.Localization.BankingLocalization.ErrorWrongValue;
                    } else {
                        if (Data.Length < MinimumLength)
                            result = string.Format(Common.Localization.BankingLocalization.ErrorTooShort, MinimumLength.ToString("D"));
                        else if (MaximumLength > 0 && Data.Length > MaximumLength)
                            result = string.Format(Common.Localization.BankingLocalization.ErrorTooLong, MaximumLength.ToString("D"));
                        else
                            result = ValidationError;
                    }
                    break;
                case "CommitValue":
                    if (string.IsNullOrWhiteSpace(SecondLabel))
                        result = null;
                    else if ((Data ?? string.Empty) != (CommitValue ?? string.Empty))
                        result = Common.Localization.BankingLocalization.ErrorMismatch;
                    else
                        result = null;
                    break;
                default:
                    break;
                }

                return result;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MetaDataShortDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class MetaDataShortDTO : ELNOVAN.Common.NovaPrivateService.MetaDataBaseDTO, System.ComponentModel.IDataErrorInfo {
        
        private System.Nullable<short> commitValueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<short> DataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private short MaximumField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private short MinimumField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SecondLabelField;

        /// <remarks/>
        public System.Nullable<short> CommitValue {
            get {
                return this.commitValueField;
            }
            set {
                if ((this.commitValueField.Equals(value) != true)) {
                    this.commitValueField = value;
                    this.RaisePropertyChanged("CommitValue");
                }
            }
        }

        /// <remarks/>
        public override async System.Threading.Tasks.Task<TReturn> AcceptAsync<TReturn, TParam>(Common.Banking.ClxNova.IMetaDataVisitor<TParam, TReturn> v, TParam p) {
            return await v.HandleShortAsync(this, p);
        }

        /// <remarks/>
        public string Error {
            get { return null; }
        }

        /// <remarks/>
        public string this[string columnName] {
            get {
                string result = null;
                switch (columnName) {
                case "HasRequiredData":
                    this.RaisePropertyChanged("Data");
                    break;
                case "Data":
                    HasValue = Data.HasValue;
                    RaisePropertyChanged("CommitValue");
                    if (!Data.HasValue) {
                        if (!IsOptional)
                            result = Common.Localization.BankingLocalization.ErrorNoValue;
                        else
                            result = ValidationError;
                    }
                    else if (Data.Value < Minimum)
                        result = string.Format(Common.Localization.BankingLocalization.ErrorRangeMin, Minimum.ToString("D"));
                    else if (Data.Value > Maximum)
                        result = string.Format(Common.Localization.BankingLocalization.ErrorRangeMax, Maximum.ToString("D"));
                    else
                        result = ValidationError;
                    break;
                case "CommitValue":
                    if (string.IsNullOrWhiteSpace(SecondLabel))
                        result = null;
                    else if (Data != CommitValue)
                        result = Common.Localization.BankingLocalization.ErrorMismatch;
                    else
                        result = null;
                    break;
                default:
                    break;
                }

                return result;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<short> Data {
            get {
                return this.DataField;
            }
            set {
                if ((this.DataField.Equals(value) != true)) {
                    this.DataField = value;
                    this.RaisePropertyChanged("Data");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public short Maximum {
            get {
                return this.MaximumField;
            }
            set {
                if ((this.MaximumField.Equals(value) != true)) {
                    this.MaximumField = value;
                    this.RaisePropertyChanged("Maximum");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public short Minimum {
            get {
                return this.MinimumField;
            }
            set {
                if ((this.MinimumField.Equals(value) != true)) {
                    this.MinimumField = value;
                    this.RaisePropertyChanged("Minimum");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SecondLabel {
            get {
                return this.SecondLabelField;
            }
            set {
                if ((object.ReferenceEquals(this.SecondLabelField, value) != true)) {
                    this.SecondLabelField = value;
                    this.RaisePropertyChanged("SecondLabel");
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MetaDataSingleChoiceDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.MetaDataButtonsDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.MetaDataChoiceRadioDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.MetaDataChoiceComboDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.MetaDataChoiceAutoCompleteDTO))]
    public class MetaDataSingleChoiceDTO : ELNOVAN.Common.NovaPrivateService.MetaDataChoiceDTO, System.ComponentModel.IDataErrorInfo {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Common.NovaPrivateService.MetaDataChoiceDTO.Item DataField;
        protected override string Validate(string columnName) {
            string result = null;
            switch (columnName) {
            case "HasRequiredData":
                this.RaisePropertyChanged("Data");
                break;
            case "Data":
                if (Data == null)
                    foreach (var item in Items)
                        if (item.IsSelected) {
                            Data = item;
                            break;
                        }
                if (Data == null) {
                    HasValue = false;
                    if (!IsOptional)
                        result = Common.Localization.BankingLocalization.ErrorNoChoice;
                    else
                        result = ValidationError;
                }
                else {
                    HasValue = true;
                    result = ValidationError;
                }
                break;
            default:
                break;
            }

            return result;
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Common.NovaPrivateService.MetaDataChoiceDTO.Item Data {
            get {
                return this.DataField;
            }
            set {
                if ((object.ReferenceEquals(this.DataField, value) != true)) {
                    this.DataField = value;
                    this.RaisePropertyChanged("Data");
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MetaDataStringDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Common.NovaPrivateService.MetaDataPasswordDTO))]
    public class MetaDataStringDTO : ELNOVAN.Common.NovaPrivateService.MetaDataBaseDTO, System.ComponentModel.IDataErrorInfo {
        
        private string commitValueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int MaximumLengthField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int MinimumLengthField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RegExField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SecondLabelField;

        /// <remarks/>
        public override async System.Threading.Tasks.Task<TReturn> AcceptAsync<TReturn, TParam>(Common.Banking.ClxNova.IMetaDataVisitor<TParam, TReturn> v, TParam p) {
            return await v.HandleStringAsync(this, p);
        }

        /// <remarks/>
        public string CommitValue {
            get {
                return this.commitValueField;
            }
            set {
                if ((this.commitValueField != value)) {
                    this.commitValueField = value;
                    this.RaisePropertyChanged("CommitValue");
                }
            }
        }

        /// <remarks/>
        public string Error {
            get { return null; }
        }

        /// <remarks/>
        public string this[string columnName] {
            get {
                string  result = null;
                switch(columnName) {
                case "HasRequiredData":
                    this.RaisePropertyChanged("Data");
                    break;
                case "Data":
                    HasValue = !string.IsNullOrWhiteSpace(Data);
                    RaisePropertyChanged("CommitValue");
                    if(string.IsNullOrWhiteSpace(Data)) {
                        if(!IsOptional && HasRequiredData)
                            result = Common.Localization.BankingLocalization.ErrorNoValue;
                        else
                            result = ValidationError;
                    }
                    else if(!string.IsNullOrWhiteSpace(RegEx)) {
                        var rx = new System.Text.RegularExpressions.Regex(RegEx);
                        if(rx.Match(Data).Success) {
                            if(Data.Length < MinimumLength)
                                result = string.Format(Common.Localization.BankingLocalization.ErrorTooShort, MinimumLength.ToString("D"));
                            else if (MaximumLength > 0 && Data.Length > MaximumLength)
                                result = string.Format(Common.Localization.BankingLocalization.ErrorTooLong, MaximumLength.ToString("D"));
                            else
                                result = ValidationError;
                        }
                        else
                            result = Common.Localization.BankingLocalization.ErrorWrongValue;
                    } else {
                        if(Data.Length < MinimumLength)
                            result = string.Format(Common.Localization.BankingLocalization.ErrorTooShort, MinimumLength.ToString("D"));
                        else if (MaximumLength>0 && Data.Length > MaximumLength)
                            result = string.Format(Common.Localization.BankingLocalization.ErrorTooLong, MaximumLength.ToString("D"));
                        else
                            result = ValidationError;
                    }
                    break;
                case "CommitValue":
                    if(string.IsNullOrWhiteSpace(SecondLabel))
                        result = null;
                    else if((Data ?? string.Empty) != (CommitValue ?? string.Empty))
                        result = Common.Localization.BankingLocalization.ErrorMismatch;
                    else
                        result = null;
                    break;
                default:
                    break;
                }

                return result;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Data {
            get {
                return this.DataField;
            }
            set {
                if ((object.ReferenceEquals(this.DataField, value) != true)) {
                    this.DataField = value;
                    this.RaisePropertyChanged("Data");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MaximumLength {
            get {
                return this.MaximumLengthField;
            }
            set {
                if ((this.MaximumLengthField.Equals(value) != true)) {
                    this.MaximumLengthField = value;
                    this.RaisePropertyChanged("MaximumLength");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MinimumLength {
            get {
                return this.MinimumLengthField;
            }
            set {
                if ((this.MinimumLengthField.Equals(value) != true)) {
                    this.MinimumLengthField = value;
                    this.RaisePropertyChanged("MinimumLength");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RegEx {
            get {
                return this.RegExField;
            }
            set {
                if ((object.ReferenceEquals(this.RegExField, value) != true)) {
                    this.RegExField = value;
                    this.RaisePropertyChanged("RegEx");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SecondLabel {
            get {
                return this.SecondLabelField;
            }
            set {
                if ((object.ReferenceEquals(this.SecondLabelField, value) != true)) {
                    this.SecondLabelField = value;
                    this.RaisePropertyChanged("SecondLabel");
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MetaDataUIntDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class MetaDataUIntDTO : ELNOVAN.Common.NovaPrivateService.MetaDataBaseDTO, System.ComponentModel.IDataErrorInfo {
        
        private System.Nullable<uint> commitValueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<uint> DataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private uint MaximumField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private uint MinimumField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SecondLabelField;

        /// <remarks/>
        public System.Nullable<uint> CommitValue {
            get {
                return this.commitValueField;
            }
            set {
                if ((this.commitValueField.Equals(value) != true)) {
                    this.commitValueField = value;
                    this.RaisePropertyChanged("CommitValue");
                }
            }
        }

        /// <remarks/>
        public override async System.Threading.Tasks.Task<TReturn> AcceptAsync<TReturn, TParam>(Common.Banking.ClxNova.IMetaDataVisitor<TParam, TReturn> v, TParam p) {
            return await v.HandleUIntAsync(this, p);
        }

        /// <remarks/>
        public string Error {
            get { return null; }
        }

        /// <remarks/>
        public string this[string columnName] {
            get {
                string result = null;
                switch (columnName) {
                case "HasRequiredData":
                    this.RaisePropertyChanged("Data");
                    break;
                case "Data":
                    HasValue = Data.HasValue;
                    RaisePropertyChanged("CommitValue");
                    if (!Data.HasValue) {
                        if (!IsOptional)
                            result = Common.Localization.BankingLocalization.ErrorNoValue;
                        else
                            result = ValidationError;
                    }
                    else if (Data.Value < Minimum)
                        result = string.Format(Common.Localization.BankingLocalization.ErrorRangeMin, Minimum.ToString("D"));
                    else if (Data.Value > Maximum)
                        result = string.Format(Common.Localization.BankingLocalization.ErrorRangeMax, Maximum.ToString("D"));
                    else
                        result = ValidationError;
                    break;
                case "CommitValue":
                    if (string.IsNullOrWhiteSpace(SecondLabel))
                        result = null;
                    else if (Data != CommitValue)
                        result = Common.Localization.BankingLocalization.ErrorMismatch;
                    else
                        result = null;
                    break;
                default:
                    break;
                }

                return result;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<uint> Data {
            get {
                return this.DataField;
            }
            set {
                if ((this.DataField.Equals(value) != true)) {
                    this.DataField = value;
                    this.RaisePropertyChanged("Data");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public uint Maximum {
            get {
                return this.MaximumField;
            }
            set {
                if ((this.MaximumField.Equals(value) != true)) {
                    this.MaximumField = value;
                    this.RaisePropertyChanged("Maximum");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public uint Minimum {
            get {
                return this.MinimumField;
            }
            set {
                if ((this.MinimumField.Equals(value) != true)) {
                    this.MinimumField = value;
                    this.RaisePropertyChanged("Minimum");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SecondLabel {
            get {
                return this.SecondLabelField;
            }
            set {
                if ((object.ReferenceEquals(this.SecondLabelField, value) != true)) {
                    this.SecondLabelField = value;
                    this.RaisePropertyChanged("SecondLabel");
                }
            }
        }
    }
}

#pragma warning restore 1591
