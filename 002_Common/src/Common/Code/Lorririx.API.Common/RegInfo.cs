/*
 * Plain serializable licence data; SysEnv copies IsReg, ProdID and LOGO, and uses Person as the
 * licensed capacity and Customer as the product name.
 */
using System;

namespace Lorririx.API.Common
{
    /// <summary>
    /// 授权信息
    /// </summary>
    [Serializable]
    public class RegInfo
    {
        public string MacCode = "";
        public string ProdID = "";
        public string RegCode = "";
        public bool IsReg = false;
        public string SpairDay = "";
        public string LastRunDay = "";
        public string Person = "";
        public string Customer = "";
        public string Authorize = "";
        public string LOGO = "";
    }
}
