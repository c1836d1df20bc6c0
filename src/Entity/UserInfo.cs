namespace LanriLor.Entity
{
    /// <summary>
    /// 登录成功的用户（PubUtility.USER）：网站用户资料加上账号、密码与地址。
    /// </summary>
    public class UserInfo : WebReference.User
    {
        /// <summary>
        /// Derives from WebReference.User, so one instance carries both the site's user fields and
        /// the login details below.
        /// </summary>
        public string Code;
        public string Password;
        public string Address;
        /// <summary>
        /// The region ids are ints and stay 0 until they are assigned.
        /// </summary>
        public int ProvincesId;
        public int CityId;
        public int DistrictId;
    }
}
