/*
 * Returns a popup template for a grid's edit column. The body builds the same delete-confirmation
 * modal as DeleteTemplate, with its hidden deleteid form, Close link and Delete record link, keyed
 * by the grid name and posting to the submit URL.
 */
namespace MVCUIPlugins.Templates
{
    /// <summary>
    /// Edit template
    /// </summary>
    public static class EditTemplate
    {
        /// <summary>
        /// Pop up combat and bootstrap 
        /// </summary>
        /// <param name="gridName">Name of the grid</param>
        /// <param name="formModel">MVC Object model</param>
        /// <param name="submitUrl">URL to post</param>
        /// <param name="closeName">Text to enter in close</param>
        /// <param name="deleteButtonName">Text to enter in Delete button name</param>
        /// <returns>Template</returns>
        public static string EditPopUpBootstrapTemplate(
            string gridName,
            string submitUrl, 
            object formModel,
            string closeName, 
            string deleteButtonName)
        {
            // gridName fills {0} in the element ids, form name and script selectors, and submitUrl
            // fills {1} as the form action. For example, gridName orders with submitUrl
            // /Orders/Delete gives a form named ordersDeleteForm that posts to /Orders/Delete.
            // Clicking an ordersDeleteButton inside a row of #orders copies the grandparent's id
            // into the deleteid input and opens ordersDeletePopup.
            string htmlTemplate = string.Format(@"<div id='{0}DeletePopup' class='modal hide fade'>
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

            return htmlTemplate;
        }
    }
}
