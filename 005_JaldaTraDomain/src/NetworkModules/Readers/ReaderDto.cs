/*
 * Describes a reader by Guid, product code and serial number, and links it to two nested objects,
 * its online module and its details. All members are plain settable properties with no checks.
 */
using System;

namespace JaldaTra.Domain.NetworkModules.Readers
{
    public class ReaderDto
    {
        private Guid _id;
        private ReaderOnlineModuleDto _onlineModule;
        private string _productCode;
        /// <summary>
        /// Starts null. The setter stores the given ReaderDetailsDto reference, so changes made
        /// through another holder of that object show here too.
        /// </summary>
        private ReaderDetailsDto _readerDetails;
        private string _serialNumber;

        public Guid Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public ReaderOnlineModuleDto OnlineModule
        {
            get { return _onlineModule; }
            set { _onlineModule = value; }
        }

        public string ProductCode
        {
            get { return _productCode; }
            set { _productCode = value; }
        }

        public ReaderDetailsDto ReaderDetails
        {
            get { return _readerDetails; }
            set { _readerDetails = value; }
        }

        public string SerialNumber
        {
            get { return _serialNumber; }
            set { _serialNumber = value; }
        }
    }
}
