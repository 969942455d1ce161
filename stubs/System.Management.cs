// Stand-in for System.Management (WMI) on machines other than Windows, where Mono's
// ManagementObjectSearcher.Get() throws NotImplementedException. It holds only the members that
// HardDeviceUtils calls: a query for Win32_PhysicalMedia answers one medium whose SerialNumber is
// this machine's name; any other query answers nothing.
using System;
using System.Collections.Generic;

namespace System.Management
{
    public class ManagementObject
    {
        private readonly Dictionary<string, object> _properties = new Dictionary<string, object>();

        public object this[string propertyName]
        {
            get
            {
                object oValue;
                return _properties.TryGetValue(propertyName, out oValue) ? oValue : null;
            }
            set
            {
                _properties[propertyName] = value;
            }
        }
    }

    public class ManagementObjectCollection : List<ManagementObject>, IDisposable
    {
        public void Dispose()
        {
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string _queryString;

        public ManagementObjectSearcher(string queryString)
        {
            _queryString = queryString;
        }

        public ManagementObjectCollection Get()
        {
            ManagementObjectCollection moc = new ManagementObjectCollection();
            if (_queryString.IndexOf("Win32_PhysicalMedia", StringComparison.OrdinalIgnoreCase) > -1)
            {
                ManagementObject mo = new ManagementObject();
                mo["SerialNumber"] = Environment.MachineName;
                moc.Add(mo);
            }
            return moc;
        }

        public void Dispose()
        {
        }
    }
}
