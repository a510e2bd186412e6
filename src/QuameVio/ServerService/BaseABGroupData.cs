using System;
using System.Collections.Generic;
using Sloth;
using QuameVio.ServerService;
using UnityEngine;

namespace QuameVio.ServerService
{
    /// <summary>
    /// Saved list of A/B groups kept under a fixed preference name, with a file format version.
    /// </summary>
    [Serializable]
    public class BaseABGroupData : BasePrefJSONData<BaseABGroupData>
    {
        /// <summary>
        /// The format version stored with the data; it defaults to "1".
        /// </summary>
        private const string CURRENT_FILE_FORMAT = "1";
        private string m_version = CURRENT_FILE_FORMAT;

        private List<ABGroupInfo> m_aBGroupList = new List<ABGroupInfo>();

        #region BasePrefJSONData<BaseABGroupData> implementation
        protected override string GetPrefName
        {
            // Preference key under which this data is saved; changing it means previously saved
            // data is not found.
            get { return "ABGroupDataConfig"; }
        }
        #endregion

        #region IVersionable implementation
        /// <summary>
        /// version using this format when there is different
        ///  x.yz 
        /// where y is minor version.
        /// z is bug fix version
        /// x is major version requiring install. 
        /// eg. 1.12 1 is major version, 1 is minor version, 2 is patch version
        /// </summary>
        public override string Version
        {
            get
            {
                return m_version;
            }
            set
            {
                m_version = value;
            }
        }
        #endregion

        #region local props
        /// <summary>
        /// The setter copies the given list, so the caller's list can change afterwards without
        /// affecting this one. A null value throws. The ABGroupInfo entries themselves are shared,
        /// not copied.
        /// </summary>
        public List<ABGroupInfo> ABGroupList
        {
            get { return m_aBGroupList; }
            set
            {
                m_aBGroupList = new List<ABGroupInfo>(value);
            }
        }
        #endregion
    }
}
