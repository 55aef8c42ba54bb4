// Stand-in for the framework's System.Management, whose Mono build throws
// NotImplementedException: only the members the program calls, for the class
// Win32_OperatingSystem and its property FreePhysicalMemory (KB), read from /proc/meminfo.
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class ManagementClass
    {
        private string m_sPath;

        public ManagementClass(string path)
        {
            m_sPath = path;
        }

        /// <summary>
        /// Win32_OperatingSystem has one instance, this machine; its properties are read now.
        /// </summary>
        public ManagementObjectCollection GetInstances()
        {
            if (m_sPath != "Win32_OperatingSystem")
                throw new NotSupportedException("The class " + m_sPath + " is not available here.");
            Dictionary<string, object> props = new Dictionary<string, object>();
            props["FreePhysicalMemory"] = FreePhysicalMemoryKB();
            return new ManagementObjectCollection(new ManagementObject[] { new ManagementObject(props) });
        }

        public void Dispose()
        {
            m_sPath = null;
        }

        /// <summary>
        /// Memory the system can hand out without swapping: MemAvailable, or MemFree on kernels
        /// that lack it.
        /// </summary>
        private static ulong FreePhysicalMemoryKB()
        {
            ulong nFree = 0;
            foreach (string sLine in File.ReadAllLines("/proc/meminfo"))
            {
                string[] sField = sLine.Split(new char[] { ' ', ':' }, StringSplitOptions.RemoveEmptyEntries);
                if (sField.Length < 2)
                    continue;
                if (sField[0] == "MemAvailable")
                    return ulong.Parse(sField[1]);
                if (sField[0] == "MemFree")
                    nFree = ulong.Parse(sField[1]);
            }
            return nFree;
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly ManagementObject[] m_objects;

        internal ManagementObjectCollection(ManagementObject[] objects)
        {
            m_objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return m_objects.GetEnumerator();
        }

        public void Dispose()
        {
            foreach (ManagementObject mo in m_objects)
                mo.Dispose();
        }
    }

    public class ManagementObject : IDisposable
    {
        private Dictionary<string, object> m_props;

        internal ManagementObject(Dictionary<string, object> props)
        {
            m_props = props;
        }

        public object this[string propertyName]
        {
            get
            {
                if (m_props == null)
                    throw new ObjectDisposedException("ManagementObject");
                object value;
                if (!m_props.TryGetValue(propertyName, out value))
                    throw new NotSupportedException("The property " + propertyName + " is not available here.");
                return value;
            }
        }

        public void Dispose()
        {
            m_props = null;
        }
    }
}
