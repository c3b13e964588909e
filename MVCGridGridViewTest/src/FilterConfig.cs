/*
 * Registers HandleErrorAttribute globally, so it handles exceptions thrown by any MVC action.
 */
using System.Web;
using System.Web.Mvc;

namespace MVCGridGridViewTest
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }
    }
}
