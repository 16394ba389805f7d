// Stand-in for System.Management (WMI, a Windows host service; Mono's System.Management throws
// NotImplementedException): only the query the player makes for its Host ID,
// new ManagementClass("win32_processor").GetInstances(), giving one instance per processor whose
// "ProcessorId" is what WMI gives (CPUID leaf 1: EDX then EAX as 16 hex digits), worked out from
// /proc/cpuinfo (cpu family, model, stepping, flags). Other classes have no instances.
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    /// <summary>
    /// GetInstances splits /proc/cpuinfo at blank lines into one block per processor and turns each
    /// block into a ManagementObject whose Properties indexer answers only "ProcessorId", throwing
    /// ManagementException for any other name. ProcessorId packs stepping, the low four model bits,
    /// family capped at 15, the high model bits and the family above 15 into EAX, and sets EDX bit
    /// i for each named flag the block lists. A block lacking cpu family, model, stepping or flags
    /// throws KeyNotFoundException. The collection and its enumerator wrap a List; Dispose does
    /// nothing and Reset throws.
    /// </summary>
    public class ManagementClass
    {
        private string m_sPath;

        public ManagementClass(string path)
        {
            m_sPath = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            List<ManagementObject> lstInstances = new List<ManagementObject>();
            if (string.Equals(m_sPath, "win32_processor", StringComparison.OrdinalIgnoreCase))
            {
                foreach (string sProcessor in File.ReadAllText("/proc/cpuinfo").Split(new string[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    lstInstances.Add(new ManagementObject(ProcessorId(sProcessor)));
                }
            }
            return new ManagementObjectCollection(lstInstances);
        }

        /// <summary>
        /// EAX: stepping, model, family with their extended parts; EDX: the feature flags by bit.
        /// </summary>
        private static string ProcessorId(string CpuInfo)
        {
            Dictionary<string, string> dictFields = new Dictionary<string, string>();
            foreach (string sLine in CpuInfo.Split('\n'))
            {
                int nColon = sLine.IndexOf(':');
                if (nColon > 0)
                {
                    dictFields[sLine.Substring(0, nColon).Trim()] = sLine.Substring(nColon + 1).Trim();
                }
            }
            uint nFamily = uint.Parse(dictFields["cpu family"]);
            uint nModel = uint.Parse(dictFields["model"]);
            uint nEAX = uint.Parse(dictFields["stepping"]) | ((nModel & 0xF) << 4) | (Math.Min(nFamily, 15) << 8)
                | ((nModel >> 4) << 16) | ((nFamily > 15 ? nFamily - 15 : 0) << 20);
            string[] asBits = { "fpu", "vme", "de", "pse", "tsc", "msr", "pae", "mce", "cx8", "apic", "", "sep", "mtrr", "pge", "mca", "cmov",
                "pat", "pse36", "pn", "clflush", "", "dts", "acpi", "mmx", "fxsr", "sse", "sse2", "ss", "ht", "tm", "ia64", "pbe" };
            List<string> lstFlags = new List<string>(dictFields["flags"].Split(' '));
            uint nEDX = 0;
            for (int i = 0; i < asBits.Length; i++)
            {
                if (asBits[i] != "" && lstFlags.Contains(asBits[i]))
                {
                    nEDX |= 1u << i;
                }
            }
            return nEDX.ToString("X8") + nEAX.ToString("X8");
        }
    }

    public class ManagementBaseObject
    {
        private PropertyDataCollection m_pdcProperties;

        internal ManagementBaseObject(PropertyDataCollection Properties)
        {
            m_pdcProperties = Properties;
        }

        public PropertyDataCollection Properties
        {
            get { return m_pdcProperties; }
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
        internal ManagementObject(string ProcessorId) : base(new PropertyDataCollection(ProcessorId))
        {
        }
    }

    public class PropertyDataCollection
    {
        private string m_sProcessorId;

        internal PropertyDataCollection(string ProcessorId)
        {
            m_sProcessorId = ProcessorId;
        }

        /// <summary>
        /// WMI property names match without regard to case.
        /// </summary>
        public PropertyData this[string propertyName]
        {
            get
            {
                if (!string.Equals(propertyName, "ProcessorId", StringComparison.OrdinalIgnoreCase))
                {
                    throw new ManagementException("Not found");
                }
                return new PropertyData(m_sProcessorId);
            }
        }
    }

    public class PropertyData
    {
        private object m_oValue;

        internal PropertyData(object Value)
        {
            m_oValue = Value;
        }

        public object Value
        {
            get { return m_oValue; }
        }
    }

    public class ManagementException : SystemException
    {
        public ManagementException(string message) : base(message)
        {
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private List<ManagementObject> m_lstObjects;

        internal ManagementObjectCollection(List<ManagementObject> Objects)
        {
            m_lstObjects = Objects;
        }

        public ManagementObjectEnumerator GetEnumerator()
        {
            return new ManagementObjectEnumerator(m_lstObjects.GetEnumerator());
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
        }

        public class ManagementObjectEnumerator : IEnumerator, IDisposable
        {
            private List<ManagementObject>.Enumerator m_eObjects;

            internal ManagementObjectEnumerator(List<ManagementObject>.Enumerator Objects)
            {
                m_eObjects = Objects;
            }

            public ManagementBaseObject Current
            {
                get { return m_eObjects.Current; }
            }

            object IEnumerator.Current
            {
                get { return Current; }
            }

            public bool MoveNext()
            {
                return m_eObjects.MoveNext();
            }

            public void Reset()
            {
                throw new NotSupportedException();
            }

            public void Dispose()
            {
            }
        }
    }
}
