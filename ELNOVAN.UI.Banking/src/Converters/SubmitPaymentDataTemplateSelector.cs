/*
 * Chooses a data template for an item shown in a ContentPresenter. A Hausbank item gets the
 * resource named HausbankList, and any other item, null included, gets EmptyTemplate. Both are
 * looked up through the presenter's resource chain.
 */
namespace ELNOVAN.UI.Banking.Converters
{
    using ELNOVAN.Common.Banking;
    using System.Windows;
    using System.Windows.Controls;

    public class SubmitPaymentDataTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var element = container as ContentPresenter;
            // Without a ContentPresenter there is no element to search resources from, so no
            // template is chosen.
            if (element == null)
            {
                return null;
            }

            if (item is Hausbank == false)
            {
                return element.FindResource("EmptyTemplate") as DataTemplate;
            }

            return element.FindResource("HausbankList") as DataTemplate;
        }
    }
}
