/*
 * Holds the values of one recording, set once through the constructor and read back through
 * properties; only FileName can be changed afterwards, so every other value stays as constructed.
 */
using System;

namespace WavPlayer
{
    /// <summary>
    /// One recording as the list and the query filters see it. Length is in seconds.
    /// </summary>
    public class RecordingFile
    {
        /// <summary>
        /// Unknown comes first and so has the value 0, which makes it what an unassigned
        /// RecordingType field or default(RecordingType) holds.
        /// </summary>
        public enum RecordingType
        {
            Unknown,
            Phone,
            Room
        }

        private string m_sFileName;
        private DateTime m_dtDate;
        private RecordingType m_rtType;
        private string m_sUser;
        private double m_dLength;
        private string m_sSubject;
        private string m_sSource;

        /// <summary>
        /// Each argument is stored as given, with no checks, so null strings, a negative length or
        /// a default date pass through to the getters unchanged.
        /// </summary>
        public RecordingFile(string FileName, DateTime Date, RecordingType Type, string User, double Length, string Subject, string Source)
        {
            m_sFileName = FileName;
            m_dtDate = Date;
            m_rtType = Type;
            m_sUser = User;
            m_dLength = Length;
            m_sSubject = Subject;
            m_sSource = Source;
        }

        /// <summary>
        /// Settable so Join can turn the listed name into a full path.
        /// </summary>
        public string FileName
        {
            get { return m_sFileName; }
            set { m_sFileName = value; }
        }

        public DateTime Date
        {
            get { return m_dtDate; }
        }

        public RecordingType Type
        {
            get { return m_rtType; }
        }

        public string User
        {
            get { return m_sUser; }
        }

        public double Length
        {
            get { return m_dLength; }
        }

        public string Subject
        {
            get { return m_sSubject; }
        }

        public string Source
        {
            get { return m_sSource; }
        }
    }
}
