/*
 * Stores one setting for a mandant, and optionally for a year, as a key/value row. The value is
 * always kept as a string, and its type is recorded in a private integer column. The composite
 * primary key is MandantID, Jahr and SettingID, in that column order. Callers write typed values
 * through Int32Value or StringValue, which set both Value and the type tag. Int32Value's getter
 * throws unless the tag says Int32, while StringValue returns the raw string whatever the type.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using ELNOVAN.Common.Management;
namespace ELNOVAN.Common.Management
{ 
    [Serializable]
    [DataContract(IsReference = true)]
    public class MandantSetting
    {
        public MandantSetting()
        {
            SettingID = Guid.NewGuid();
            CreateTS = DateTime.Now;
            // The year part of the key starts at 0, not null, so a setting that is not tied to a
            // year still has a concrete key value.
            Jahr = 0;
        }

        [Key]
        [Column(Order = 0)]
        [ForeignKey("Mandant")]
        [DataMember]
        public Guid MandantID { get; set; }
        /// <summary>
        /// Nullable, yet part of the composite key; the constructor sets 0 so a new row never
        /// starts with null here.
        /// </summary>
        [Key]
        [Column(Order = 1)]
        [DataMember]
        public int? Jahr { get; set; }
        [Key]
        [Column(Order = 2)]
        [DataMember]
        public Guid SettingID { get; set; }
        [Index]
        [Required]
        [StringLength(50)]
        [DataMember]
        public string Key { get; set; }
        [Required]
        [DataMember]
        public string Value { get; set; }
        /// <summary>
        /// Private, but DataMember still includes it in data contract serialization, so the type
        /// tag travels with Value.
        /// </summary>
        [Required]
        [DataMember]
        private int InternalType { get; set; }

        
        /// <summary>
        /// Exposes the stored integer as a SettingsType. The setter is private, so the tag changes
        /// only through Int32Value or StringValue.
        /// </summary>
        public SettingsType Type
        {
            get
            {
                return (SettingsType) InternalType;
            }
            private set
            {
                InternalType = (int) value;
            }
        }
        
        [DataType(DataType.DateTime)]
        [DataMember]
        public DateTime? CreateTS { get; set; }
        [StringLength(30)]
        [DataMember]
        public string CreateUser { get; set; }
        [DataType(DataType.DateTime)]
        [DataMember]
        public DateTime? UpdateTS { get; set; }
        [StringLength(30)]
        [DataMember]
        public string UpdateUser { get; set; }
        [DataType(DataType.DateTime)]
        [DataMember]
        public DateTime? DeleteTS { get; set; }
        [StringLength(30)]
        [DataMember]
        public string DeleteUser { get; set; }

        /// <summary>
        /// The Timestamp attribute makes this a row version that Entity Framework checks as a
        /// concurrency token on update.
        /// </summary>
        [Timestamp]
        // mssql benötigt [DataMember]
        // wurde mit MS SQL korrigiert. DB verursacht sonst Fehler 
        [DataMember]
        public Byte[] TimeStamp { get; set; }
        

        /// <summary>
        /// Gets or sets the Mandant.
        /// </summary>        
        public virtual Mandant Mandant { get; set; }

        /// <summary>
        /// convert the string values according to the type of the setting
        /// </summary>
        [NotMapped]
        public Int32 Int32Value
        {
            // For bill reference type 
            get
            {
                var returnValue = 0;
                
                // Reading an integer from a setting tagged with another type fails instead of
                // trying to parse it.
                if (Type == SettingsType.Int32)
                {
                    try
                    {
                        // Value "42" gives 42. "abc" raises FormatException, and "3000000000"
                        // raises OverflowException; both are caught and rethrown as
                        // InvalidCastException. A null Value converts to 0.
                        returnValue = Convert.ToInt32(this.Value);
                    }
                    catch
                    {
                        // it may be not the integer type which is requested  
                        throw new InvalidCastException("Wrong Type cast.");
                    }
                }
                else 
                {
                    // Raised for every non-Int32 type, so callers must check Type first or catch.
                    throw new InvalidCastException("Wrong Type cast.");
                }

                return returnValue;
            }
            set
            {
                try
                {
                    // Sets the tag before the text, so the row is marked Int32 and stores, for
                    // example, 42 as "42".
                    this.Type = SettingsType.Int32;
                    this.Value = value.ToString();
                }
                catch
                {
                    throw new InvalidCastException("Wrong Type cast.");
                }

            }
        }

        [NotMapped]
        public string StringValue
        {
            get
            {
                // No type check: a setting tagged Int32 comes back as its raw text, for example
                // "42".
                return this.Value;
            }
            set
            {
                // Writing through StringValue always retags the setting as String, even if it was
                // Int32 before.
                this.Type = SettingsType.String;
                this.Value = value;
            }
        }
    }
}
