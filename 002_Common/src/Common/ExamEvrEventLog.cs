/*
 * Writes entries to the Windows event log under a given source, and the constructor registers that
 * source in a log of the same name if it is missing.
 */
using System.Diagnostics;

namespace Lorririx.API.Common
{
    public class ExamEvrEventLog
    {
        private EventLog m_Log;
        public ExamEvrEventLog(string SourceName)
        {
            if (!EventLog.SourceExists(SourceName))
            {
                // Registering a new event source generally needs administrative rights.
                EventLog.CreateEventSource(SourceName, SourceName);
            }
            m_Log = new EventLog();
            m_Log.Source = SourceName;
        }
        public void WriteLog(string EventNotice, EventLogEntryType eeType)
        {
            m_Log.WriteEntry(EventNotice, eeType);
        }
    }
}
