/*
 * Defines an asynchronous visitor over the metadata element DTOs. An implementation supplies one
 * handler per element type, and each handler receives the element plus a caller-chosen argument of
 * type TParam and returns a Task of TReturn. The five choice handlers share one name, and so do
 * the two file handlers. Which overload runs is therefore fixed at compile time by the static type
 * of the element, so the element must be held as its concrete DTO type where the call is written.
 * Adding a new element type means adding a member here and in every implementation.
 */
using ELNOVAN.Common.NovaPrivateService;
using System.Threading.Tasks;

namespace ELNOVAN.Common.Banking.ClxNova
{
    public interface IMetaDataVisitor<TParam, TReturn>
    {
        Task<TReturn> HandleBaseAsync(MetaDataBaseDTO element, TParam p);
        Task<TReturn> HandleActivityAsync(MetaDataActivityDTO element, TParam p);
        Task<TReturn> HandleBinaryAsync(MetaDataBinaryDTO element, TParam p);
        Task<TReturn> HandleBoolAsync(MetaDataBoolDTO element, TParam p);
        Task<TReturn> HandleButtonsAsync(MetaDataButtonsDTO element, TParam p);
        Task<TReturn> HandleChoiceAsync(MetaDataChoiceRadioDTO element, TParam p);
        Task<TReturn> HandleChoiceAsync(MetaDataChoiceComboDTO element, TParam p);
        Task<TReturn> HandleChoiceAsync(MetaDataChoiceAutoCompleteDTO element, TParam p);
        Task<TReturn> HandleChoiceAsync(MetaDataChoiceToggleDTO element, TParam p);
        Task<TReturn> HandleChoiceAsync(MetaDataChoiceCheckDTO element, TParam p);
        Task<TReturn> HandleDateTimeAsync(MetaDataDateTimeDTO element, TParam p);
        Task<TReturn> HandleDecimalAsync(MetaDataDecimalDTO element, TParam p);
        Task<TReturn> HandleDoubleAsync(MetaDataDoubleDTO element, TParam p);
        Task<TReturn> HandleFileAsync(MetaDataFileDownloadDTO element, TParam p);
        Task<TReturn> HandleFileAsync(MetaDataFileUploadDTO element, TParam p);
        Task<TReturn> HandleImageAsync(MetaDataImageDTO element, TParam p);
        Task<TReturn> HandleIntAsync(MetaDataIntDTO element, TParam p);
        Task<TReturn> HandlePasswordAsync(MetaDataPasswordDTO element, TParam p);
        Task<TReturn> HandleShortAsync(MetaDataShortDTO element, TParam p);
        Task<TReturn> HandleStringAsync(MetaDataStringDTO element, TParam p);
        Task<TReturn> HandleUIntAsync(MetaDataUIntDTO element, TParam p);
        Task<TReturn> HandleUShortAsync(MetaDataUShortDTO element, TParam p);
        Task<TReturn> HandleUrlAsync(MetaDataUrlDTO element, TParam p);
        Task<TReturn> HandleGroupAsync(MetaDataGroupDTO element, TParam p);
    }
}
