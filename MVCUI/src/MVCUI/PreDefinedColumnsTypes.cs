/*
 * Lists three predefined column kinds as enum values: Delete, Edit and Select.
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
