/*
 * Declares this namespace's inserting-event delegate, which takes a sender and the insert
 * event-args object.
 */
namespace CALLAZA.Base.DBGenerSql
{
    public delegate void callaza_InsertingEventHandler(object sender, CALLAZA_InsertingEventArgs callaza_EventArgs);
}
