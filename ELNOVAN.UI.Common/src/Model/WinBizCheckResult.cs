/*
 * Holds a check outcome: a success flag and error message text, both settable.
 */
namespace ELNOVAN.UI.Common.Model
{
	public class WinBizCheckResult
	{
		public bool Successful { get; set; }

		public string ErrorMessage { get; set; }
	}
}
