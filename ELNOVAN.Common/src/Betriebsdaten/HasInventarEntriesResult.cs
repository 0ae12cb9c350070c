using System.Runtime.Serialization;

namespace ELNOVAN.Common.Betriebsdaten
{
    /// <summary>
    /// Contoirklasse für das Ergebniss der prüfung ob es noch inventar Eintraege gibt.
    /// </summary>
    [DataContract]
    public class HasInventarEntriesResult
    {
        /// <summary>
        /// Kontonummer der Inventaren
        /// </summary>
        /// <returns>Kontonummer</returns>
        [DataMember()]
        public string KontoNr { get; set; }
        /// <summary>
        /// bestimmt ob es um einen Eröffnungsinventar geht
        /// </summary>
        /// <returns>bool true falls es um ein Eröffnungsinventar geht false falls nicht</returns>
        [DataMember()]
        public bool IsOpeningInventory { get; set; }
    }
}
