namespace ELNOVAN.Common.NovaPrivateService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MetaDataUShortDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    [System.SerializableAttribute()]
    public class MetaDataUShortDTO : ELNOVAN.Common.NovaPrivateService.MetaDataBaseDTO, System.ComponentModel.IDataErrorInfo {
        
        private ushort? commitValue;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ushort? DataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ushort MaximumField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ushort MinimumField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SecondLabelField;
        
        public ushort? CommitValue {
            get {
                return this.commitValue;
            }
            set {
                if ((this.commitValue.Equals(value) != true)) {
                    this.commitValue = value;
                    this.RaisePropertyChanged("CommitValue");
                }
            }
        }
        
        public override async global::System.Threading.Tasks.Task<TReturn> AcceptAsync<TReturn, TParam>(global::ELNOVAN.Common.Banking.ClxNova.IMetaDataVisitor<TParam, TReturn> v, TParam p) {
            return await v.HandleUShortAsync(this, p);
        }
        
        public string Error {
            get {
                return null;
            }
        }
        
        public string this[string columnName] {
            get {
                string result = null;
                if ((columnName == null)) {
                    return null;
                }
                if ((columnName == "HasRequiredData")) {
                    this.RaisePropertyChanged("Data");
                    return null;
                }
                if ((columnName == "Data")) {
                    this.HasValue = this.Data.HasValue;
                    this.RaisePropertyChanged("CommitValue");
                    if ((this.Data.HasValue == true)) {
                        if ((this.Data.Value < this.Minimum)) {
                            result = string.Format(global::ELNOVAN.Common.Localization.BankingLocalization.ErrorRangeMin, this.Minimum.ToString("D"));
                        }
                        else {
                            if ((this.Data.Value > this.Maximum)) {
                                result = string.Format(global::ELNOVAN.Common.Localization.BankingLocalization.ErrorRangeMax, this.Maximum.ToString("D"));
                            }
                            else {
                                result = this.ValidationError;
                            }
                        }
                    }
                    else {
                        if ((this.IsOptional == false)) {
                            result = global::ELNOVAN.Common.Localization.BankingLocalization.ErrorNoValue;
                        }
                        else {
                            result = this.ValidationError;
                        }
                    }
                }
                else {
                    if ((columnName == "CommitValue")) {
                        if ((string.IsNullOrWhiteSpace(this.SecondLabel) == true)) {
                            result = null;
                        }
                        else {
                            if ((this.Data != this.CommitValue)) {
                                result = global::ELNOVAN.Common.Localization.BankingLocalization.ErrorMismatch;
                            }
                            else {
                                result = null;
                            }
                        }
                    }
                }
                return result;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ushort? Data {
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ushort Maximum {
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ushort Minimum {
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

namespace ELNOVAN.Common.NovaPrivateService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PartnerDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    [System.SerializableAttribute()]
    public class PartnerDTO : ELNOVAN.Common.NovaPrivateService.DataContractBase {
        
        private string BicField;
        
        private string CityField;
        
        private string IdField;
        
        private string IidField;
        
        private string NameField;
        
        private ELNOVAN.Common.NovaPrivateService.PartnerProtocolDTO[] ProtocolsField;
        
        public string SearchText {
            get {
                return ((((this.Name + " ") 
                            + (this.City + " ")) 
                            + (this.Bic + " ")) 
                            + this.Iid);
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string Bic {
            get {
                return this.BicField;
            }
            set {
                if ((object.ReferenceEquals(this.BicField, value) != true)) {
                    this.BicField = value;
                    this.RaisePropertyChanged("Bic");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string City {
            get {
                return this.CityField;
            }
            set {
                if ((object.ReferenceEquals(this.CityField, value) != true)) {
                    this.CityField = value;
                    this.RaisePropertyChanged("City");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string Id {
            get {
                return this.IdField;
            }
            set {
                if ((object.ReferenceEquals(this.IdField, value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string Iid {
            get {
                return this.IidField;
            }
            set {
                if ((object.ReferenceEquals(this.IidField, value) != true)) {
                    this.IidField = value;
                    this.RaisePropertyChanged("Iid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ELNOVAN.Common.NovaPrivateService.PartnerProtocolDTO[] Protocols {
            get {
                return this.ProtocolsField;
            }
            set {
                if ((object.ReferenceEquals(this.ProtocolsField, value) != true)) {
                    this.ProtocolsField = value;
                    this.RaisePropertyChanged("Protocols");
                }
            }
        }
    }
}

namespace ELNOVAN.Common.NovaPrivateService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DataContractBase", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.FileInfoDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ContractParamDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ContractCredSettingDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.AuthenticationMethodDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.PartnerDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ProtocolDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.PartnerProtocolDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ContractDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.HardwareTokenDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ContractDetailDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ProxyDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.SessionDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ContractListItemDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.MetaDataPageDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.MetaDataBaseDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.MetaDataActivityDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.MetaDataBinaryDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.MetaDataBoolDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.MetaDataChoiceDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.MetaDataSingleChoiceDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.MetaDataButtonsDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.MetaDataChoiceRadioDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.MetaDataChoiceComboDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.MetaDataChoiceAutoCompleteDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.MetaDataChoiceToggleDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.MetaDataChoiceCheckDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.MetaDataFileDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.MetaDataFileDownloadDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.MetaDataFileUploadDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.MetaDataShortDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.MetaDataUShortDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.MetaDataIntDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.MetaDataUIntDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.MetaDataDecimalDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.MetaDataDoubleDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.MetaDataStringDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.MetaDataPasswordDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.MetaDataDateTimeDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.MetaDataGroupDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.MetaDataImageDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.MetaDataUrlDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.EditMetaDataPageDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.InitContractDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.EbicsPartnerDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.EbicsServerDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.MetaXchangeDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.IdDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.NamedDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.MandatorDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.PartnerAndProtocolsDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ContractFullDetailDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.BatchInputDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.BatchStateDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.JobStateDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO))]
    [System.SerializableAttribute()]
    public class DataContractBase : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

namespace ELNOVAN.Common.NovaPrivateService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FileInfoDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    [System.SerializableAttribute()]
    public class FileInfoDTO : ELNOVAN.Common.NovaPrivateService.DataContractBase {
        
        private string CheckSumField;
        
        private string FormatField;
        
        private System.Guid IdField;
        
        private bool IsLockedField;
        
        private int OriginalFileSizeField;
        
        private System.DateTime OriginalLastModifiedField;
        
        private string OriginalNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OriginalPathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OriginalShortNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OriginalShortPathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private FilePurposeDTO PurposeField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string CheckSum {
            get {
                return this.CheckSumField;
            }
            set {
                if ((object.ReferenceEquals(this.CheckSumField, value) != true)) {
                    this.CheckSumField = value;
                    this.RaisePropertyChanged("CheckSum");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string Format {
            get {
                return this.FormatField;
            }
            set {
                if ((object.ReferenceEquals(this.FormatField, value) != true)) {
                    this.FormatField = value;
                    this.RaisePropertyChanged("Format");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Guid Id {
            get {
                return this.IdField;
            }
            set {
                if ((this.IdField.Equals(value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool IsLocked {
            get {
                return this.IsLockedField;
            }
            set {
                if ((this.IsLockedField.Equals(value) != true)) {
                    this.IsLockedField = value;
                    this.RaisePropertyChanged("IsLocked");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int OriginalFileSize {
            get {
                return this.OriginalFileSizeField;
            }
            set {
                if ((this.OriginalFileSizeField.Equals(value) != true)) {
                    this.OriginalFileSizeField = value;
                    this.RaisePropertyChanged("OriginalFileSize");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.DateTime OriginalLastModified {
            get {
                return this.OriginalLastModifiedField;
            }
            set {
                if ((this.OriginalLastModifiedField.Equals(value) != true)) {
                    this.OriginalLastModifiedField = value;
                    this.RaisePropertyChanged("OriginalLastModified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string OriginalName {
            get {
                return this.OriginalNameField;
            }
            set {
                if ((object.ReferenceEquals(this.OriginalNameField, value) != true)) {
                    this.OriginalNameField = value;
                    this.RaisePropertyChanged("OriginalName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OriginalPath {
            get {
                return this.OriginalPathField;
            }
            set {
                if ((object.ReferenceEquals(this.OriginalPathField, value) != true)) {
                    this.OriginalPathField = value;
                    this.RaisePropertyChanged("OriginalPath");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OriginalShortName {
            get {
                return this.OriginalShortNameField;
            }
            set {
                if ((object.ReferenceEquals(this.OriginalShortNameField, value) != true)) {
                    this.OriginalShortNameField = value;
                    this.RaisePropertyChanged("OriginalShortName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OriginalShortPath {
            get {
                return this.OriginalShortPathField;
            }
            set {
                if ((object.ReferenceEquals(this.OriginalShortPathField, value) != true)) {
                    this.OriginalShortPathField = value;
                    this.RaisePropertyChanged("OriginalShortPath");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FilePurposeDTO Purpose {
            get {
                return this.PurposeField;
            }
            set {
                if ((this.PurposeField.Equals(value) != true)) {
                    this.PurposeField = value;
                    this.RaisePropertyChanged("Purpose");
                }
            }
        }
    }
}

namespace ELNOVAN.Common.NovaPrivateService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ContractParamDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ContractCredSettingDTO))]
    [System.SerializableAttribute()]
    public class ContractParamDTO : ELNOVAN.Common.NovaPrivateService.DataContractBase {
        
        private ELNOVAN.Common.NovaPrivateService.AuthModeDTO AuthModeField;
        
        private string AuthModeNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BankNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BankOrtField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BicField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ELNOVAN.Common.NovaPrivateService.ContractTypeDTO TypeField;
        
        private string TypeNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ELNOVAN.Common.NovaPrivateService.AuthModeDTO AuthMode {
            get {
                return this.AuthModeField;
            }
            set {
                if ((this.AuthModeField.Equals(value) != true)) {
                    this.AuthModeField = value;
                    this.RaisePropertyChanged("AuthMode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string AuthModeName {
            get {
                return this.AuthModeNameField;
            }
            set {
                if ((object.ReferenceEquals(this.AuthModeNameField, value) != true)) {
                    this.AuthModeNameField = value;
                    this.RaisePropertyChanged("AuthModeName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BankName {
            get {
                return this.BankNameField;
            }
            set {
                if ((object.ReferenceEquals(this.BankNameField, value) != true)) {
                    this.BankNameField = value;
                    this.RaisePropertyChanged("BankName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BankOrt {
            get {
                return this.BankOrtField;
            }
            set {
                if ((object.ReferenceEquals(this.BankOrtField, value) != true)) {
                    this.BankOrtField = value;
                    this.RaisePropertyChanged("BankOrt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Bic {
            get {
                return this.BicField;
            }
            set {
                if ((object.ReferenceEquals(this.BicField, value) != true)) {
                    this.BicField = value;
                    this.RaisePropertyChanged("Bic");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Iid {
            get {
                return this.IidField;
            }
            set {
                if ((object.ReferenceEquals(this.IidField, value) != true)) {
                    this.IidField = value;
                    this.RaisePropertyChanged("Iid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ELNOVAN.Common.NovaPrivateService.ContractTypeDTO Type {
            get {
                return this.TypeField;
            }
            set {
                if ((this.TypeField.Equals(value) != true)) {
                    this.TypeField = value;
                    this.RaisePropertyChanged("Type");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string TypeName {
            get {
                return this.TypeNameField;
            }
            set {
                if ((object.ReferenceEquals(this.TypeNameField, value) != true)) {
                    this.TypeNameField = value;
                    this.RaisePropertyChanged("TypeName");
                }
            }
        }
    }
}

namespace ELNOVAN.Common.NovaPrivateService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ContractCredSettingDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Xchange.Service.DataContract" +
        "s")]
    [System.SerializableAttribute()]
    public class ContractCredSettingDTO : ELNOVAN.Common.NovaPrivateService.ContractParamDTO {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ELNOVAN.Common.NovaPrivateService.CredentialLevelDTO CredentialLevelField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid IdField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ELNOVAN.Common.NovaPrivateService.CredentialLevelDTO CredentialLevel {
            get {
                return this.CredentialLevelField;
            }
            set {
                if ((this.CredentialLevelField.Equals(value) != true)) {
                    this.CredentialLevelField = value;
                    this.RaisePropertyChanged("CredentialLevel");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid Id {
            get {
                return this.IdField;
            }
            set {
                if ((this.IdField.Equals(value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
    }
}

namespace ELNOVAN.Common.NovaPrivateService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AuthenticationMethodDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    [System.SerializableAttribute()]
    public class AuthenticationMethodDTO : ELNOVAN.Common.NovaPrivateService.DataContractBase {
        
        private bool HasKeysField;
        
        private string NameField;
        
        private bool NeedsHardwareTokenField;
        
        private bool NeedsPersonalDataField;
        
        private ELNOVAN.Common.NovaPrivateService.AuthModeDTO TypeField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool HasKeys {
            get {
                return this.HasKeysField;
            }
            set {
                if ((this.HasKeysField.Equals(value) != true)) {
                    this.HasKeysField = value;
                    this.RaisePropertyChanged("HasKeys");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool NeedsHardwareToken {
            get {
                return this.NeedsHardwareTokenField;
            }
            set {
                if ((this.NeedsHardwareTokenField.Equals(value) != true)) {
                    this.NeedsHardwareTokenField = value;
                    this.RaisePropertyChanged("NeedsHardwareToken");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool NeedsPersonalData {
            get {
                return this.NeedsPersonalDataField;
            }
            set {
                if ((this.NeedsPersonalDataField.Equals(value) != true)) {
                    this.NeedsPersonalDataField = value;
                    this.RaisePropertyChanged("NeedsPersonalData");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ELNOVAN.Common.NovaPrivateService.AuthModeDTO Type {
            get {
                return this.TypeField;
            }
            set {
                if ((this.TypeField.Equals(value) != true)) {
                    this.TypeField = value;
                    this.RaisePropertyChanged("Type");
                }
            }
        }
    }
}

namespace ELNOVAN.Common.NovaPrivateService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProtocolDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELNOVAN.Common.NovaPrivateService.PartnerProtocolDTO))]
    [System.SerializableAttribute()]
    public class ProtocolDTO : ELNOVAN.Common.NovaPrivateService.DataContractBase {
        
        private string NameField;
        
        private ELNOVAN.Common.NovaPrivateService.ContractTypeDTO TypeField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ELNOVAN.Common.NovaPrivateService.ContractTypeDTO Type {
            get {
                return this.TypeField;
            }
            set {
                if ((this.TypeField.Equals(value) != true)) {
                    this.TypeField = value;
                    this.RaisePropertyChanged("Type");
                }
            }
        }
    }
}

namespace ELNOVAN.Common.NovaPrivateService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PartnerProtocolDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    [System.SerializableAttribute()]
    public class PartnerProtocolDTO : ELNOVAN.Common.NovaPrivateService.ProtocolDTO {
        
        private System.Collections.Generic.Dictionary<ELNOVAN.Common.NovaPrivateService.AuthModeDTO, string> AuthModesField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Collections.Generic.Dictionary<ELNOVAN.Common.NovaPrivateService.AuthModeDTO, string> AuthModes {
            get {
                return this.AuthModesField;
            }
            set {
                if ((object.ReferenceEquals(this.AuthModesField, value) != true)) {
                    this.AuthModesField = value;
                    this.RaisePropertyChanged("AuthModes");
                }
            }
        }
    }
}
