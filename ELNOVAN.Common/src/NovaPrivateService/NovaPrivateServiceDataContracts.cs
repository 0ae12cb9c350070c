// Data contracts of the Nova e-banking service that the service reference files lack, with the members the code
// uses. The wire names follow the other classes of the reference (namespace Clx.Epayment.Ftx.DataContracts).
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Threading.Tasks;
using ELNOVAN.Common.Banking.ClxNova;
using ELNOVAN.Common.Localization;

namespace ELNOVAN.Common.NovaPrivateService
{
    /// <summary>
    /// Choice of one or more items; the items marked IsSelected are the chosen ones.
    /// </summary>
    [Serializable]
    [DataContract(Name = "MetaDataChoiceDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    [KnownType(typeof(MetaDataSingleChoiceDTO))]
    [KnownType(typeof(MetaDataChoiceToggleDTO))]
    [KnownType(typeof(MetaDataChoiceCheckDTO))]
    public class MetaDataChoiceDTO : MetaDataBaseDTO, IDataErrorInfo
    {
        /// <summary>
        /// OptionalField lets [Serializable] deserialization accept data without this field,
        /// leaving it null; the data contract serializer goes through the Items property instead.
        /// </summary>
        [OptionalField]
        private Item[] ItemsField;

        /// <summary>
        /// The setter compares references, so changing IsSelected on an element of the same array
        /// raises nothing for Items; assigning a new array, or asking for the HasRequiredData
        /// error, raises it.
        /// </summary>
        [DataMember]
        public Item[] Items
        {
            get { return this.ItemsField; }
            set
            {
                if (!ReferenceEquals(this.ItemsField, value))
                {
                    this.ItemsField = value;
                    this.RaisePropertyChanged("Items");
                }
            }
        }

        // explicit, as the name Item is taken by the nested class
        string IDataErrorInfo.Error
        {
            // No error for the object as a whole; all messages come per property through the
            // indexer.
            get { return null; }
        }

        /// <summary>
        /// Forwards to Validate, which subclasses may override to check further property names.
        /// </summary>
        string IDataErrorInfo.this[string columnName]
        {
            get { return Validate(columnName); }
        }

        /// <summary>
        /// Asking for the error of Items also sets HasValue, so HasValue is current only after
        /// Items has been queried. Example: three items, none selected, IsOptional false gives
        /// HasValue false and ErrorNoChoice; with one selected it gives ValidationError, which may
        /// be null. Any other name gives null.
        /// </summary>
        protected virtual string Validate(string columnName)
        {
            string result = null;
            switch (columnName)
            {
                // Raises a change of Items so a bound view asks again for the Items error and
                // HasValue is recomputed; the result for HasRequiredData itself is null.
                case "HasRequiredData":
                    this.RaisePropertyChanged("Items");
                    break;
                case "Items":
                    HasValue = Items != null && Items.Any(it => it.IsSelected);
                    result = HasValue || IsOptional ? ValidationError : BankingLocalization.ErrorNoChoice;
                    break;
            }

            return result;
        }

        /// <summary>
        /// One option of the choice, named on the wire as a nested member of MetaDataChoiceDTO.
        /// </summary>
        [Serializable]
        [DataContract(Name = "MetaDataChoiceDTO.Item", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
        public class Item : DataContractBase
        {
            [OptionalField]
            private string KeyField;

            [OptionalField]
            private string NameField;

            [OptionalField]
            private byte[] ImageField;

            [OptionalField]
            private bool IsSelectedField;

            /// <summary>
            /// Key, Name and Image raise PropertyChanged on every set, even for the same value;
            /// IsSelected raises only on a real change.
            /// </summary>
            [DataMember]
            public string Key
            {
                get { return this.KeyField; }
                set { this.KeyField = value; this.RaisePropertyChanged("Key"); }
            }

            [DataMember]
            public string Name
            {
                get { return this.NameField; }
                set { this.NameField = value; this.RaisePropertyChanged("Name"); }
            }

            [DataMember]
            public byte[] Image
            {
                get { return this.ImageField; }
                set { this.ImageField = value; this.RaisePropertyChanged("Image"); }
            }

            [DataMember]
            public bool IsSelected
            {
                get { return this.IsSelectedField; }
                set
                {
                    if (this.IsSelectedField != value)
                    {
                        this.IsSelectedField = value;
                        this.RaisePropertyChanged("IsSelected");
                    }
                }
            }

            /// <summary>
            /// Lets a list show the option by its name; gives null while Name is unset.
            /// </summary>
            public override string ToString()
            {
                return Name;
            }
        }
    }

    /// <summary>
    /// A single choice shown as buttons; it goes to HandleButtonsAsync, whereas radio and toggle
    /// choices go to HandleChoiceAsync.
    /// </summary>
    [Serializable]
    [DataContract(Name = "MetaDataButtonsDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class MetaDataButtonsDTO : MetaDataSingleChoiceDTO
    {
        /// <summary>
        /// Double dispatch: the visitor method is picked by the runtime type of the field, so each
        /// subclass routes itself to its own handler and passes p through unchanged.
        /// </summary>
        public override async Task<TReturn> AcceptAsync<TReturn, TParam>(IMetaDataVisitor<TParam, TReturn> v, TParam p)
        {
            return await v.HandleButtonsAsync(this, p);
        }
    }

    [Serializable]
    [DataContract(Name = "MetaDataChoiceRadioDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class MetaDataChoiceRadioDTO : MetaDataSingleChoiceDTO
    {
        /// <summary>
        /// Goes to the same visitor method as the toggle choice.
        /// </summary>
        public override async Task<TReturn> AcceptAsync<TReturn, TParam>(IMetaDataVisitor<TParam, TReturn> v, TParam p)
        {
            return await v.HandleChoiceAsync(this, p);
        }
    }

    [Serializable]
    [DataContract(Name = "MetaDataChoiceToggleDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class MetaDataChoiceToggleDTO : MetaDataChoiceDTO
    {
        public override async Task<TReturn> AcceptAsync<TReturn, TParam>(IMetaDataVisitor<TParam, TReturn> v, TParam p)
        {
            return await v.HandleChoiceAsync(this, p);
        }
    }

    /// <summary>
    /// Base of the value fields with a value (Data), the value sent back (CommitValue), and a
    /// second label under which CommitValue is asked once more.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public abstract class MetaDataValueDTO<T> : MetaDataBaseDTO, IDataErrorInfo where T : struct, IComparable<T>
    {
        /// <summary>
        /// CommitValue has no DataMember, so it is not part of the data contract; it holds the
        /// repeated entry that is compared with Data when SecondLabel is set.
        /// </summary>
        private T? commitValue;

        [OptionalField]
        private T? DataField;

        [OptionalField]
        private T MaximumField;

        [OptionalField]
        private T MinimumField;

        [OptionalField]
        private string SecondLabelField;

        public T? CommitValue
        {
            get { return this.commitValue; }
            set
            {
                // Equals on the boxed nullables treats two nulls as equal and a null against a
                // value as different, so PropertyChanged fires only on a real change; Data follows
                // the same rule.
                if (!Equals(this.commitValue, value))
                {
                    this.commitValue = value;
                    this.RaisePropertyChanged("CommitValue");
                }
            }
        }

        [DataMember]
        public T? Data
        {
            get { return this.DataField; }
            set
            {
                if (!Equals(this.DataField, value))
                {
                    this.DataField = value;
                    this.RaisePropertyChanged("Data");
                }
            }
        }

        /// <summary>
        /// Minimum and Maximum raise PropertyChanged on every set and stay at default(T) unless
        /// given, which Check reads as no range.
        /// </summary>
        [DataMember]
        public T Maximum
        {
            get { return this.MaximumField; }
            set { this.MaximumField = value; this.RaisePropertyChanged("Maximum"); }
        }

        [DataMember]
        public T Minimum
        {
            get { return this.MinimumField; }
            set { this.MinimumField = value; this.RaisePropertyChanged("Minimum"); }
        }

        [DataMember]
        public string SecondLabel
        {
            get { return this.SecondLabelField; }
            set { this.SecondLabelField = value; this.RaisePropertyChanged("SecondLabel"); }
        }

        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// Errors per property: the Data case recomputes HasValue and also raises CommitValue, so
        /// the repeated entry is checked again against the new Data.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                switch (columnName)
                {
                    // As with the choice field, HasRequiredData only prompts a view to ask for the
                    // Data error again.
                    case "HasRequiredData":
                        this.RaisePropertyChanged("Data");
                        return null;
                    case "Data":
                        // HasValue follows Data at each query, so a cleared Data turns HasValue
                        // false the next time its error is asked.
                        HasValue = Data.HasValue;
                        this.RaisePropertyChanged("CommitValue");
                        return Check(Data);
                    // A mismatch is reported only when SecondLabel is not blank. Example: Data 100
                    // and CommitValue 10 give ErrorMismatch; with SecondLabel empty the same pair
                    // gives null.
                    case "CommitValue":
                        if (!string.IsNullOrWhiteSpace(SecondLabel) && !Equals(CommitValue, Data))
                        {
                            return BankingLocalization.ErrorMismatch;
                        }

                        return null;
                }

                return null;
            }
        }

        /// <summary>
        /// A missing value yields ValidationError for an optional field and ErrorNoValue otherwise.
        /// </summary>
        private string Check(T? value)
        {
            if (!value.HasValue)
            {
                return IsOptional ? ValidationError : BankingLocalization.ErrorNoValue;
            }

            // Range checking runs only when Minimum or Maximum differs from default(T), that is 0
            // for decimal and double or DateTime.MinValue for dates; once it runs, both bounds
            // apply, the lower first. Example: Minimum 0, Maximum 500 and value 600 fail on the
            // upper bound with 500 in the text; with both bounds 0 any value passes to
            // ValidationError.
            if (!Equals(Minimum, default(T)) || !Equals(Maximum, default(T)))
            {
                if (value.Value.CompareTo(Minimum) < 0)
                {
                    return string.Format(BankingLocalization.ErrorRangeMin, Minimum);
                }

                if (value.Value.CompareTo(Maximum) > 0)
                {
                    return string.Format(BankingLocalization.ErrorRangeMax, Maximum);
                }
            }

            return ValidationError;
        }
    }

    [Serializable]
    [DataContract(Name = "MetaDataDateTimeDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class MetaDataDateTimeDTO : MetaDataValueDTO<DateTime>
    {
        /// <summary>
        /// For dates default(DateTime) is DateTime.MinValue, so a range applies as soon as either
        /// bound holds another date.
        /// </summary>
        public override async Task<TReturn> AcceptAsync<TReturn, TParam>(IMetaDataVisitor<TParam, TReturn> v, TParam p)
        {
            return await v.HandleDateTimeAsync(this, p);
        }
    }

    [Serializable]
    [DataContract(Name = "MetaDataDecimalDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class MetaDataDecimalDTO : MetaDataValueDTO<decimal>
    {
        public override async Task<TReturn> AcceptAsync<TReturn, TParam>(IMetaDataVisitor<TParam, TReturn> v, TParam p)
        {
            return await v.HandleDecimalAsync(this, p);
        }
    }

    [Serializable]
    [DataContract(Name = "MetaDataDoubleDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class MetaDataDoubleDTO : MetaDataValueDTO<double>
    {
        public override async Task<TReturn> AcceptAsync<TReturn, TParam>(IMetaDataVisitor<TParam, TReturn> v, TParam p)
        {
            return await v.HandleDoubleAsync(this, p);
        }
    }

    /// <summary>
    /// A file kept in the Nova file store: FileStoreId is its id there, Guid.Empty when there is none.
    /// </summary>
    [Serializable]
    [DataContract(Name = "MetaDataFileDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    [KnownType(typeof(MetaDataFileDownloadDTO))]
    [KnownType(typeof(MetaDataFileUploadDTO))]
    public class MetaDataFileDTO : MetaDataBaseDTO
    {
        [OptionalField]
        private Guid FileStoreIdField;

        [OptionalField]
        private string FileNameField;

        /// <summary>
        /// Setting FileStoreId or FileName recomputes HasValue from both, so either a store id or a
        /// name counts as a value. Example: FileStoreId Guid.Empty and FileName a.xml give true;
        /// clearing the name then gives false. Setting a value equal to the current one changes
        /// nothing, HasValue included.
        /// </summary>
        [DataMember]
        public Guid FileStoreId
        {
            get { return this.FileStoreIdField; }
            set
            {
                if (this.FileStoreIdField != value)
                {
                    this.FileStoreIdField = value;
                    this.RaisePropertyChanged("FileStoreId");
                    HasValue = value != Guid.Empty || !string.IsNullOrEmpty(FileName);
                }
            }
        }

        [DataMember]
        public string FileName
        {
            get { return this.FileNameField; }
            set
            {
                if (this.FileNameField != value)
                {
                    this.FileNameField = value;
                    this.RaisePropertyChanged("FileName");
                    HasValue = FileStoreId != Guid.Empty || !string.IsNullOrEmpty(value);
                }
            }
        }
    }

    /// <summary>
    /// Download and upload fields both go to HandleFileAsync.
    /// </summary>
    [Serializable]
    [DataContract(Name = "MetaDataFileDownloadDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class MetaDataFileDownloadDTO : MetaDataFileDTO
    {
        public override async Task<TReturn> AcceptAsync<TReturn, TParam>(IMetaDataVisitor<TParam, TReturn> v, TParam p)
        {
            return await v.HandleFileAsync(this, p);
        }
    }

    [Serializable]
    [DataContract(Name = "MetaDataFileUploadDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class MetaDataFileUploadDTO : MetaDataFileDTO
    {
        public override async Task<TReturn> AcceptAsync<TReturn, TParam>(IMetaDataVisitor<TParam, TReturn> v, TParam p)
        {
            return await v.HandleFileAsync(this, p);
        }
    }

    /// <summary>
    /// A group of fields shown under one label; property names inside it are reached as
    /// "group#field".
    /// </summary>
    [Serializable]
    [DataContract(Name = "MetaDataGroupDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class MetaDataGroupDTO : MetaDataBaseDTO
    {
        [OptionalField]
        private MetaDataBaseDTO[] ItemsField;

        /// <summary>
        /// The setter raises PropertyChanged on every assignment; the elements may be any field
        /// kind, nested groups included.
        /// </summary>
        [DataMember]
        public MetaDataBaseDTO[] Items
        {
            get { return this.ItemsField; }
            set { this.ItemsField = value; this.RaisePropertyChanged("Items"); }
        }

        public override async Task<TReturn> AcceptAsync<TReturn, TParam>(IMetaDataVisitor<TParam, TReturn> v, TParam p)
        {
            return await v.HandleGroupAsync(this, p);
        }

        /// <summary>
        /// Finds a field by property name, going down one level per #. Example: "address#street"
        /// finds the item named address, then asks it for street; a plain name is matched among
        /// Items directly. Null comes back when Items is null, no item matches or the item is not a
        /// T; the first match wins, so a duplicate name hides later items.
        /// </summary>
        public override T FindMetaData<T>(string propName)
        {
            if (Items == null)
            {
                return null;
            }

            var iPos = propName.IndexOf('#');
            if (iPos == -1)
            {
                return Items.FirstOrDefault(it => it.PropertyName == propName) as T;
            }

            // The container's PropertyName must equal the part before the first #, compared
            // exactly and case-sensitively.
            var container = Items.FirstOrDefault(it => it.PropertyName == propName.Substring(0, iPos));
            // Only the first # is split here, so for a#b#c the container a receives b#c and
            // continues the search itself.
            return container?.FindMetaData<T>(propName.Substring(iPos + 1));
        }
    }

    /// <summary>
    /// An image kept in the Nova file store under ImageFile.
    /// </summary>
    [Serializable]
    [DataContract(Name = "MetaDataImageDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class MetaDataImageDTO : MetaDataBaseDTO
    {
        [OptionalField]
        private Guid ImageFileField;

        [DataMember]
        public Guid ImageFile
        {
            get { return this.ImageFileField; }
            set { this.ImageFileField = value; this.RaisePropertyChanged("ImageFile"); }
        }

        public override async Task<TReturn> AcceptAsync<TReturn, TParam>(IMetaDataVisitor<TParam, TReturn> v, TParam p)
        {
            return await v.HandleImageAsync(this, p);
        }
    }

    /// <summary>
    /// An address entered either whole (Url) or in parts (Scheme, HostName, Port, Path); UpdateUrl
    /// builds Url from the parts, ParseUrl the parts from Url.
    /// </summary>
    [Serializable]
    [DataContract(Name = "MetaDataUrlDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class MetaDataUrlDTO : MetaDataBaseDTO, IDataErrorInfo
    {
        [OptionalField]
        private string UrlField;

        [OptionalField]
        private string[] SchemeListField;

        /// <summary>
        /// The parts carry no DataMember, so only Url and SchemeList travel; after a field arrives
        /// the parts are empty until ParseUrl runs.
        /// </summary>
        private string scheme;
        private string hostName;
        private int port;
        private string path;

        [DataMember]
        public string Url
        {
            get { return this.UrlField; }
            set
            {
                if (this.UrlField != value)
                {
                    this.UrlField = value;
                    // Raises only on a real change; the parts are not refreshed here, so they keep
                    // their values until ParseUrl runs.
                    this.RaisePropertyChanged("Url");
                }
            }
        }

        [DataMember]
        public string[] SchemeList
        {
            get { return this.SchemeListField; }
            set { this.SchemeListField = value; this.RaisePropertyChanged("SchemeList"); }
        }

        public string Scheme
        {
            get { return scheme; }
            // Setting a part raises its own change but does not rebuild Url; UpdateUrl must be
            // called for that.
            set { scheme = value; this.RaisePropertyChanged("Scheme"); }
        }

        public string HostName
        {
            get { return hostName; }
            set { hostName = value; this.RaisePropertyChanged("HostName"); }
        }

        /// <summary>
        /// The host name under the label the viewer shows.
        /// </summary>
        public string Host
        {
            // Read-only alias: changes raise PropertyChanged for HostName, never for Host.
            get { return HostName; }
        }

        public int Port
        {
            get { return port; }
            set { port = value; this.RaisePropertyChanged("Port"); }
        }

        public string Path
        {
            get { return path; }
            set { path = value; this.RaisePropertyChanged("Path"); }
        }

        /// <summary>
        /// Builds Url only when Scheme and HostName are both set, otherwise leaves Url as it is.
        /// The builder gets scheme, host and path, with a null path as empty, so the current Port
        /// is not part of the result; Port is then overwritten with the builder's port.
        /// </summary>
        public void UpdateUrl()
        {
            if (string.IsNullOrWhiteSpace(Scheme) || string.IsNullOrWhiteSpace(HostName))
            {
                return;
            }

            var builder = new UriBuilder(Scheme, HostName) { Path = Path ?? string.Empty };
            Port = builder.Port;
            Url = builder.Uri.ToString();
        }

        /// <summary>
        /// Fills the parts only when Url parses as an absolute URI; otherwise they keep their
        /// values. Uri reports the scheme's default port when the text names none, and the path
        /// loses its leading slashes, so a root path becomes empty.
        /// </summary>
        public void ParseUrl()
        {
            Uri uri;
            if (Uri.TryCreate(Url, UriKind.Absolute, out uri))
            {
                Scheme = uri.Scheme;
                HostName = uri.Host;
                Port = uri.Port;
                Path = uri.AbsolutePath.TrimStart('/');
            }
        }

        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// Url and Scheme are both judged by Url alone; other names give null. HasValue is set as a
        /// side effect, true when Url is not blank.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                if (columnName != "Url" && columnName != "Scheme")
                {
                    return null;
                }

                HasValue = !string.IsNullOrWhiteSpace(Url);
                if (!HasValue)
                {
                    return IsOptional ? ValidationError : BankingLocalization.ErrorNoValue;
                }

                return ValidationError;
            }
        }

        public override async Task<TReturn> AcceptAsync<TReturn, TParam>(IMetaDataVisitor<TParam, TReturn> v, TParam p)
        {
            return await v.HandleUrlAsync(this, p);
        }
    }

    /// <summary>
    /// Bank contract as listed: its id and description.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ContractDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class ContractDTO : DataContractBase
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string Description { get; set; }
    }

    /// <summary>
    /// Adds no members; its own contract name is what GenericListResult_ContractListItemDTO carries
    /// as items.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ContractListItemDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class ContractListItemDTO : ContractDTO
    {
    }

    /// <summary>
    /// Bank contract with the sessions (order types) it supports.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ContractDetailDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    [KnownType(typeof(ContractFullDetailDTO))]
    public class ContractDetailDTO : ContractDTO
    {
        [DataMember]
        public SessionDTO[] Sessions { get; set; }
    }

    /// <summary>
    /// Declared as a known type of ContractDetailDTO, so the serializer accepts it wherever the
    /// detail type is expected.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ContractFullDetailDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class ContractFullDetailDTO : ContractDetailDTO
    {
    }

    [Serializable]
    [DataContract(Name = "SessionDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class SessionDTO : DataContractBase
    {
        [DataMember]
        public SessionTypeDTO Type { get; set; }
    }

    /// <summary>
    /// A page of the contract wizard: the contract being edited, the page shown now and the pages
    /// filled in so far.
    /// </summary>
    [Serializable]
    [DataContract(Name = "EditMetaDataPageDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class EditMetaDataPageDTO : DataContractBase
    {
        [DataMember]
        public ContractDetailDTO Contract { get; set; }

        [DataMember]
        public MetaDataPageDTO CurrentPage { get; set; }

        [DataMember]
        public MetaDataPageDTO[] MetaData { get; set; }
    }

    [Serializable]
    [DataContract(Name = "InitContractDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class InitContractDTO : DataContractBase
    {
    }

    /// <summary>
    /// State of a batch of a job; a batch waiting for input is a BatchInputDTO.
    /// </summary>
    [Serializable]
    [DataContract(Name = "BatchStateDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    [KnownType(typeof(BatchInputDTO))]
    public class BatchStateDTO : DataContractBase
    {
        /// <summary>
        /// Through the known type a batch state may arrive as a BatchInputDTO, which adds the
        /// MetaData asked of the user.
        /// </summary>
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public JobStates State { get; set; }
    }

    [Serializable]
    [DataContract(Name = "BatchInputDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class BatchInputDTO : BatchStateDTO
    {
        [DataMember]
        public MetaXchangeDTO MetaData { get; set; }
    }

    /// <summary>
    /// The input asked of the user: a page of fields and the buttons to answer with.
    /// </summary>
    [Serializable]
    [DataContract(Name = "MetaXchangeDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class MetaXchangeDTO : DataContractBase
    {
        /// <summary>
        /// The page of fields to fill in before answering with one of the Buttons.
        /// </summary>
        [DataMember]
        public MetaDataPageDTO MetaPage { get; set; }

        /// <summary>
        /// Typed as the base class, so any field kind the serializer knows can come here.
        /// </summary>
        [DataMember]
        public MetaDataBaseDTO Buttons { get; set; }
    }

    [Serializable]
    [DataContract(Name = "JobStateDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class JobStateDTO : DataContractBase
    {
        [DataMember]
        public JobStates State { get; set; }

        [DataMember]
        public int ErrorCode { get; set; }

        [DataMember]
        public string ErrorText { get; set; }

        [DataMember]
        public Guid FileId { get; set; }
    }

    /// <summary>
    /// The banks (partners) and the authentication methods to choose from for a new contract.
    /// </summary>
    [Serializable]
    [DataContract(Name = "PartnerAndProtocolsDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class PartnerAndProtocolsDTO : DataContractBase
    {
        [DataMember]
        public PartnerDTO[] PartnerList { get; set; }

        [DataMember]
        public AuthenticationMethodDTO[] AuthMethodList { get; set; }
    }

    [Serializable]
    [DataContract(Name = "IdDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class IdDTO : DataContractBase
    {
        [DataMember]
        public Guid Id { get; set; }
    }

    /// <summary>
    /// Adds Name to the id; the mandator and EBICS classes below add only their own contract names.
    /// </summary>
    [Serializable]
    [DataContract(Name = "NamedDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class NamedDTO : IdDTO
    {
        [DataMember]
        public string Name { get; set; }
    }

    [Serializable]
    [DataContract(Name = "MandatorDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class MandatorDTO : NamedDTO
    {
    }

    [Serializable]
    [DataContract(Name = "EbicsPartnerDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class EbicsPartnerDTO : NamedDTO
    {
    }

    [Serializable]
    [DataContract(Name = "EbicsServerDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class EbicsServerDTO : NamedDTO
    {
    }

    [Serializable]
    [DataContract(Name = "HardwareTokenDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class HardwareTokenDTO : DataContractBase
    {
        [DataMember]
        public HwTokenDTO Type { get; set; }
    }

    [Serializable]
    [DataContract(Name = "ProxyDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class ProxyDTO : DataContractBase
    {
    }

    /// <summary>
    /// Uses a different contract namespace from the classes above, the same one as
    /// ServiceExceptionDTO of the public service namespace below, so both match the same fault
    /// contract.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ServiceExceptionDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
    public class ServiceExceptionDTO : DataContractBase
    {
        [DataMember]
        public string Message { get; set; }
    }

    /// <summary>
    /// A page of a list result: the items and the total count.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class GenericListResult<T> : DataContractBase
    {
        [DataMember]
        public T[] List { get; set; }

        [DataMember]
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// A generic data contract without a Name gets a name built from its type argument; each closed
    /// subclass fixes the exact contract name used on the wire.
    /// </summary>
    [Serializable]
    [DataContract(Name = "GenericListResult_MandatorDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class GenericListResult_MandatorDTO : GenericListResult<MandatorDTO>
    {
    }

    [Serializable]
    [DataContract(Name = "GenericListResult_ContractCredSettingDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class GenericListResult_ContractCredSettingDTO : GenericListResult<ContractCredSettingDTO>
    {
    }

    [Serializable]
    [DataContract(Name = "GenericListResult_ContractListItemDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class GenericListResult_ContractListItemDTO : GenericListResult<ContractListItemDTO>
    {
    }

    [Serializable]
    [DataContract(Name = "GenericListResult_EbicsPartnerDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class GenericListResult_EbicsPartnerDTO : GenericListResult<EbicsPartnerDTO>
    {
    }

    [Serializable]
    [DataContract(Name = "GenericListResult_EbicsServerDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public class GenericListResult_EbicsServerDTO : GenericListResult<EbicsServerDTO>
    {
    }

    /// <summary>
    /// Wrapped message contract with an empty body: the request is only the wrapper element.
    /// </summary>
    [MessageContract(WrapperName = "GetAllowedMethods", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetAllowedMethodsRequest
    {
    }

    [MessageContract(WrapperName = "GetAllowedMethodsResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetAllowedMethodsResponse
    {
        /// <summary>
        /// The single body member, first in order, holding the method names returned.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public string[] GetAllowedMethodsResult;
    }
}

namespace ELNOVAN.Common.NovaPublicService
{
    /// <summary>
    /// Same contract name and namespace as the private service's ServiceExceptionDTO, but a
    /// separate type that does not derive from DataContractBase.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ServiceExceptionDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
    public class ServiceExceptionDTO
    {
        [DataMember]
        public string Message { get; set; }
    }

    /// <summary>
    /// State of a login domain registration.
    /// </summary>
    [Serializable]
    [DataContract(Name = "LoginDomainRegistrationDTO", Namespace = "http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
    public class LoginDomainRegistrationDTO
    {
        [DataMember]
        public Guid RegId { get; set; }

        [DataMember]
        public ProcessState State { get; set; }
    }
}
