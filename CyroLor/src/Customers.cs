/*
 * Holds one customer record. It is filled either from a DataRow by column position or from a
 * semicolon-separated project string, and written out through ProjectData.AddData. The DataRow
 * order (Number, Company, Name, ...) differs from the serialized order, which starts with
 * LastActivityId, places Company near the end and leaves out PhoneHome. So ReadData must follow
 * WriteProjectData, not the constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace CyroLor
{
	public class Customers
	{
		#region Methods

        public Customers(DataRow customerdata)
        {
            // Columns 0 to 11 are read in a fixed order. A row shorter than 12 columns leaves the
            // remaining fields empty.
            this.mNumber = WriteData(customerdata, 0);
            this.mCompany = WriteData(customerdata, 1);
            this.mName = WriteData(customerdata, 2);
            this.mFirstName = WriteData(customerdata, 3);
            this.mAddress1 = WriteData(customerdata, 4);
            this.mAddress2 = WriteData(customerdata, 5);
            this.mZip = WriteData(customerdata, 6);
            this.mTown = WriteData(customerdata, 7);
            this.mCountry = WriteData(customerdata, 8);
            this.mPhoneHome = WriteData(customerdata, 9);
            this.mPhoneOffice = WriteData(customerdata, 10);
            this.mFax = WriteData(customerdata, 11);
        }
        public Customers()
        {}
        /// <summary>
        /// Returns the column's text, or an empty string when the row is null or has no column at
        /// pos. A DBNull value also yields an empty string.
        /// </summary>
        private string WriteData(DataRow dr, int pos)
        {
            if (dr != null)
            {
                if (dr.ItemArray.Length>pos)
                    return dr[pos].ToString();
            }
            return string.Empty;
        }


        #endregion


        #region Properties
        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }

		public string Firstname
		{
            get { return mFirstName; }
            set { mFirstName = value; }
		}
		public string Address1
		{
            get { return mAddress1; }
            set { mAddress1 = value; }
		}
		public string Address2
		{
            get { return mAddress2; }
            set { mAddress2 = value; }
		}
		public string Zip
		{
            get { return mZip; }
            set { mZip =value; }
		}
		public string Town
		{
            get { return mTown; }
            set { mTown = value; }
		}
		public string PhoneHome
		{
            get { return mPhoneHome; }
            set { mPhoneHome = value; }
		}
        public string PhoneOffice
        {
            get { return mPhoneOffice; }
            set { mPhoneOffice = value; }
        }
        public string Country
        {
            get { return mCountry; }
            set { mCountry=value; }
        }
        public string Fax
        {
            get { return mFax; }
            set { mFax = value; }
        }
		public string Company
		{
            get { return mCompany; }
            set { mCompany = value; }
		}
        public string Number
        {
            get { return mNumber; }
            set { mNumber = value; }
        }

        public DateTime LastDate
        {
            get { return mLastDate; }
            set { mLastDate = value; }
        }

        public string LastActivityId
        {
            get { return mLastActivityId; }
            set { mLastActivityId = value; }
        }
        #endregion

        /// <summary>
        /// ReadData splits on ';' and reads fields in this exact order, so both methods must change
        /// together. PhoneHome is not written. LastDate is stored as its ToBinary long value.
        /// </summary>
        internal void WriteProjectData(Project.ProjectData pr)
        {
            pr.AddData(mLastActivityId, true);
            pr.AddData(mNumber, true);
            pr.AddData(mName, true);
            pr.AddData(mFirstName, true);
            pr.AddData(mAddress1, true);
            pr.AddData(mAddress2, true);
            pr.AddData(mZip, true);
            pr.AddData(mTown, true);
            pr.AddData(mPhoneOffice, true);
            pr.AddData(mCountry, true);
            pr.AddData(mFax, true);
            pr.AddData(mCompany, true);
            pr.AddData(mLastDate.ToBinary());
         }

        /// <summary>
        /// Fields missing from the end become empty strings, and LastDate stays unchanged when
        /// there is no date field. For example, "A7;1001;X" sets LastActivityId "A7", Number "1001"
        /// and Name "X", and leaves the rest empty.
        /// </summary>
        public void ReadData(string projectData)
        {
            string[] spl = projectData.Split(';');
            List<string> spl1 = new List<string>(spl);
            int idx = 0;
            this.mLastActivityId = (idx < spl1.Count) ? spl1[idx++] : string.Empty;
            this.mNumber = (idx < spl1.Count) ? spl1[idx++] : string.Empty;
            this.mName = (idx < spl1.Count) ? spl1[idx++] : string.Empty;
            this.mFirstName = (idx < spl1.Count) ? spl1[idx++] : string.Empty;
            this.mAddress1 = (idx < spl1.Count) ? spl1[idx++] : string.Empty;
            this.mAddress2 = (idx < spl1.Count) ? spl1[idx++] : string.Empty;
            this.mZip = (idx < spl1.Count) ? spl1[idx++] : string.Empty;
            this.mTown = (idx < spl1.Count) ? spl1[idx++] : string.Empty;
            this.mPhoneOffice = (idx < spl1.Count) ? spl1[idx++] : string.Empty;
            this.mCountry = (idx < spl1.Count) ? spl1[idx++] : string.Empty;
            this.mFax = (idx < spl1.Count) ? spl1[idx++] : string.Empty;
            this.mCompany = (idx < spl1.Count) ?  spl1[idx++] : string.Empty;
            if (idx < spl1.Count)
                mLastDate = DateTime.FromBinary(Globals.ConvertSavely<long>(spl1[idx], DateTime.Now.ToBinary()));
        }
        #region Variables


        private string mLastActivityId;
        /// <summary>
        /// Defaults to the construction time. ReadData keeps this value when the string has no date
        /// field.
        /// </summary>
        private DateTime mLastDate = DateTime.Now;
        private string mNumber;
        private string mName;
        private string mFirstName;
        private string mAddress1;
        private string mAddress2;
        private string mZip;
        private string mTown;
        private string mPhoneHome;
        private string mPhoneOffice;
        private string mCountry;
        private string mFax;
        private string mCompany;
        #endregion
	}
}
