/*
 * Reports whether an app may run by checking that available physical memory, in megabytes, exceeds
 * a threshold set at construction.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.Devices;

namespace LaunChanger {
    public class MemoryManager {
        private ulong _freeMemory;
        private ComputerInfo _computerInfo;

        public MemoryManager(ulong memory) {
            _freeMemory = memory;

            _computerInfo = new ComputerInfo();
        }

        private ulong AvailablePhysicalMemoryMByte {
            get { return _computerInfo.AvailablePhysicalMemory / 1024 / 1024; }
        }

        public bool IsExecuteApp() {
            // The test is strictly greater, so a threshold of 512 with exactly 512 MB free returns
            // false.
            return AvailablePhysicalMemoryMByte > _freeMemory;
        }
    }
}
