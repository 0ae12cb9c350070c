/*
 * Serves as the abstract base for land-use rows. It holds the state every row shares: a
 * back-reference to the owning LandUseViewModel, a title, an element code, a details flag, a total
 * area, an error message with its visibility flag, and a focus flag. Each settable property writes
 * its field through the inherited Set helper with a property expression. ViewModel and ElementCode
 * have private setters, so they cannot change once the constructor has run. Subclasses must supply
 * IsReadOnly and may override IsSubTitle and Dispose.
 */
using System;
using ELNOVAN.Common;
using ELNOVAN.UI.Betriebsdaten.ViewModels.LandUse;

namespace ELNOVAN.UI.Betriebsdaten.Model.LandUse
{
    public abstract class LandUseItemBase : BindableBase, IDisposable
    {
        #region Properties
        private LandUseViewModel viewModel;
        private string title;
        private int elementCode;
        private bool showDetails;
        private decimal totalLandUse;
        /// <summary>
        /// Starts as an empty string, so ErrorMsg is not null before the first message is assigned.
        /// </summary>
        private string errorMsg = string.Empty;
        private bool isErrorMsgVisible;
        private bool isFocused;
        #endregion

        #region Constructor

        /// <summary>
        /// Assigns through the properties rather than the fields, so each initial value passes
        /// through the same Set helper as later changes.
        /// </summary>
        public LandUseItemBase(LandUseViewModel viewModel, string title, int elementCode, bool showDetails)
        {
            ViewModel = viewModel;
            Title = title;
            ElementCode = elementCode;
            ShowDetails = showDetails;
        }

        #endregion

        #region Public Members

        public LandUseViewModel ViewModel
        {
            get
            {
                return viewModel;
            }
            private set
            {
                Set(() => ViewModel, ref viewModel, value);
            }
        }

        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                Set(() => Title, ref title, value);
            }
        }

        public int ElementCode
        {
            get
            {
                return elementCode;
            }
            private set
            {
                Set(() => ElementCode, ref elementCode, value);
            }
        }

        public bool ShowDetails
        {
            get
            {
                return showDetails;
            }
            set
            {
                Set(() => ShowDetails, ref showDetails, value);
            }
        }

        public decimal TotalLandUse
        {
            get
            {
                return totalLandUse;
            }
            set
            {
                Set(() => TotalLandUse, ref totalLandUse, value);
            }
        }

        public string ErrorMsg
        {
            get
            {
                return errorMsg;
            }
            set
            {
                Set(() => ErrorMsg, ref errorMsg, value);
            }
        }

        public bool IsErrorMsgVisible
        {
            get
            {
                return isErrorMsgVisible;
            }
            set
            {
                Set(() => IsErrorMsgVisible, ref isErrorMsgVisible, value);
            }
        }

        /// <summary>
        /// Defaults to false; a subclass overrides this to mark its rows as subtitles.
        /// </summary>
        public virtual bool IsSubTitle
        {
            get { return false; }
        }

        public bool IsFocused
        {
            get
            {
                return isFocused;
            }
            set
            {
                Set(() => IsFocused, ref isFocused, value);
            }
        }

        public abstract bool IsReadOnly { get; }

        /// <summary>
        /// Empty here, so disposing a base row releases nothing; subclasses that hold resources
        /// override it.
        /// </summary>
        public virtual void Dispose()
        { }
        #endregion
    }
}
