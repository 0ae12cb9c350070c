namespace ELNOVAN.Common.DataPool
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System;
    using System.ComponentModel;
    
    
    /// <summary>Defines the type of the animal of this inventory entry.</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum AnimalInventoryItemModelUnitType
    {
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Piece")]
        Piece = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Kilogram")]
        Kilogram = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum JournalEntryModelJournalType
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Various")]
        Various = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Salaries")]
        Salaries = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Purchases")]
        Purchases = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Sales")]
        Sales = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Inventories")]
        Inventories = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Assets")]
        Assets = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "OpeningBalances")]
        OpeningBalances = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "UndoTo")]
        UndoTo = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "ClosureOfAccount")]
        ClosureOfAccount = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "ReversalPosting")]
        ReversalPosting = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Interest")]
        Interest = 10,
    }
    
    /// <summary>VatMethod of the given journal entry. Is a Swiss-specific field but must always be present.This SWISSWIN 9.0 VatMethod is needed to derive the SWISSWIN 7.0 VatMethod !Therefore it is REQUIRED.</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum JournalEntryModelVatMethod
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "None")]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Gross")]
        Gross = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Net")]
        Net = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum JournalEntryModelVatType
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "None")]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Normal")]
        Normal = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Reduced")]
        Reduced = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "SpecialRateForAccomodations")]
        SpecialRateForAccomodations = 3,
    }
    
    ///<summary>The type of the company.<br>Possible values form 2019 and later:<list type="number"><item><term>0</term>Unknown (yet)</item><item><term>1 - 7</term>Single businesses</item><item><term>8 - 11</term>Combined businesses</item></list><br>Possible values for the years 2017 and 2018:<list type="number"><item><term>0</term>Unknown (yet)</item><item><term>12 - 18</term>Single businesses</item><item><term>19 - 22</term>Combined businesses</item></list></summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum CompanyTypesResponseCompanyType
    {
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Unknown")]
        Unknown = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "AckerbauFrom2019")]
        AckerbauFrom2019 = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "SpezialkulturenFrom2019")]
        SpezialkulturenFrom2019 = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "MilchkueheFrom2019")]
        MilchkueheFrom2019 = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "MutterkueheFrom2019")]
        MutterkueheFrom2019 = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "RindviehGemischtFrom2019")]
        RindviehGemischtFrom2019 = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "PferdeSchafeZiegenFrom2019")]
        PferdeSchafeZiegenFrom2019 = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "VeredlungFrom2019")]
        VeredlungFrom2019 = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "KombiniertMilchkueheAckerbauFrom2019")]
        KombiniertMilchkueheAckerbauFrom2019 = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "KombiniertMutterkueheFrom2019")]
        KombiniertMutterkueheFrom2019 = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "KombiniertVeredlungFrom2019")]
        KombiniertVeredlungFrom2019 = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "KombiniertAndereFrom2019")]
        KombiniertAndereFrom2019 = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "AckerbauUntil2019")]
        AckerbauUntil2019 = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "SpezialkulturenUntil2019")]
        SpezialkulturenUntil2019 = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "MilchkueheUntil2019")]
        MilchkueheUntil2019 = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "MutterkueheUntil2019")]
        MutterkueheUntil2019 = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "RindviehGemischtUntil2019")]
        RindviehGemischtUntil2019 = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "PferdeSchafeZiegenUntil2019")]
        PferdeSchafeZiegenUntil2019 = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "VeredlungUntil2019")]
        VeredlungUntil2019 = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "KombiniertMilchkueheAckerbauUntil2019")]
        KombiniertMilchkueheAckerbauUntil2019 = 19,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "KombiniertMutterkueheUntil2019")]
        KombiniertMutterkueheUntil2019 = 20,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "KombiniertVeredlungUntil2019")]
        KombiniertVeredlungUntil2019 = 21,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "KombiniertAndereUntil2019")]
        KombiniertAndereUntil2019 = 22,
    }
    
    /// <summary>The language- and company-Id schema.</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum GetOperatingDataResponseLanguageCode   {
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Unknown")]
        Unknown = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "German")]
        German = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "French")]
        French = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Italian")]
        Italian = 3,
    }
    
    /// <summary>Reflects the organic farm schema. Description of the enum values:Without_EcoProof: Keine Ökobescheinigung WithEcoProof: Mit Ökobescheinigung OrganicFarming: Biologische Wirtschaftsweise OrganicFarmingInConversion: Produktion in Umstellung</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum GetOperatingDataResponseProductionForm
    {
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "WithoutEcoProof")]
        WithoutEcoProof = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "WithEcoProof")]
        WithEcoProof = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "OrganicFarming")]
        OrganicFarming = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "OrganicFarmingInConversion")]
        OrganicFarmingInConversion = 3,
    }
    
    /// <summary>Reflects the organic farm schema. Description of the enum values:Without_EcoProof: Keine Ökobescheinigung WithEcoProof: Mit Ökobescheinigung OrganicFarming: Biologische Wirtschaftsweise OrganicFarmingInConversion: Produktion in Umstellung</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum OperatingDataModelProductionForm
    {
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "WithoutEcoProof")]
        WithoutEcoProof = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "WithEcoProof")]
        WithEcoProof = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "OrganicFarming")]
        OrganicFarming = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "OrganicFarmingInConversion")]
        OrganicFarmingInConversion = 3,
    }
    
    /// <summary>The language- and company-Id schema.</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum ReceiveLogModelLanguageCode
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Unknown")]
        Unknown = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "German")]
        German = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "French")]
        French = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Italian")]
        Italian = 3,
    }
}
