/*
 * Builds an HTML string with a Bootstrap modal, hidden form and jQuery click script for a grid;
 * its markup matches the delete template, confirming a row's removal and posting its id.
 */
using System.Web;
using System.Web.Mvc;

namespace MVCUIPlugins.Templates
{
    public static class EditTemplate
    {
        /// <summary>
        /// For grid users it emits the ids usersDeletePopup and usersDeleteForm and binds clicks on
        /// '#users tr #usersDeleteButton'.
        /// </summary>
        public static string EditPopUpBootstrapTemplate(string gridName, string submitUrl, object formModel, string closeName, string deleteButtonName)
        {
            // The script runs once where the string is placed, so only rows already in the page at
            // that moment get the click handler; jQuery and Bootstrap's modal plugin must be
            // loaded before it.
            var script = string.Format(@"<div id='{0}DeletePopup' class='modal hide fade'>
                                  <div class='modal-header'>
                                    <button type='button' class='close' data-dismiss='modal' aria-hidden='true'>&times;</button>
                                    <h3>Delete confirmation</h3>
                                  </div>
                                  <div class='modal-body'>
                                    <form name='{0}DeleteForm' id='{0}DeleteForm' style='display:none;' action='{1}' method='post'>
                                        <input type='text' name='deleteid' id='deleteid' value='' />
                                    </form>
                                  </div>
                                  <div class='modal-footer'>
                                    <a href='javascript: $(""#{0}DeletePopup"").modal(""hide""); void(0); ' class='btn'>Close</a>
                                    <a href='javascript:  document.{0}DeleteForm.submit(); $(""#{0}DeletePopup"").modal(""hide""); void(0); '  class='btn btn-primary'>Delete record</a>
                                  </div>
                                </div>
                                <script type='text/javascript'>
                                            $('#{0} tr #{0}DeleteButton').click(function () {{
                                                var id = $(this).parent().parent().attr('id');
                                                $('#{0}DeleteForm #deleteid').val(id);
                                                $('#{0}DeletePopup').modal();
                                            }});
                                    
                                </script>",
            gridName,
            submitUrl);

            // The caller must write this text raw, not HTML-encoded, for the modal and script to
            // work in the page.
            return script;
        }
    }
}
