/*
 * Delegate types for deleting and inserting events, each taking a sender and its typed event-args
 * object.
 */
namespace CALLAZA.Base.CodeListSql
{
    public delegate void callaza_DeletingEventHandler(object sender, CALLAZA_DeletingEventArgs callaza_EventArgs);
    public delegate void callaza_InsertingEventHandler(object sender, CALLAZA_InsertingEventArgs callaza_EventArgs);
}
