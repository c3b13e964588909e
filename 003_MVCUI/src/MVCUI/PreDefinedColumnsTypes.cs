/*
 * Enumerates three predefined column kinds: Delete, Edit and Select.
 */
namespace MVCUI
{
    public enum PreDefinedColumnsTypes 
    {
        Delete,
        Edit,
        Select
    }
}
