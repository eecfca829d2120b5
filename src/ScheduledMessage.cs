/*
 * A message to send on a set date, keeping its type and parameters as a list of objects.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ScheduledMessage
{
    public List<object> typeAndParams;
    public DateTime date;

    public ScheduledMessage(object[] msgTypeAndParams, DateTime date)
    {
        // Copies the array into a new list, so later changes to the caller's array don't reach the
        // message; a null array throws here.
        typeAndParams = new List<object>(msgTypeAndParams);
        this.date = date;
    }
}
