using System;

namespace Model
{
    /// <summary>
    /// UserID starts as Guid.Empty. UserJoinTime is non-nullable and starts at DateTime.MinValue.
    /// UserCate and DelFlag start at 0, and UserPWD is stored as given.
    /// </summary>
    public class ModelUser
    {
        /// <summary>
        /// UserID
        /// </summary>
        public Guid UserID { get; set; }

        /// <summary>
        /// UserUID
        /// </summary>
        public string UserUID { get; set; }

        /// <summary>
        /// UserPWD
        /// </summary>
        public string UserPWD { get; set; }

        /// <summary>
        /// UserGender
        /// </summary>
        public string UserGender { get; set; }

        /// <summary>
        /// UserName
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// UserTel
        /// </summary>
        public string UserTel { get; set; }

        /// <summary>
        /// UserIdentity
        /// </summary>
        public string UserIdentity { get; set; }

        /// <summary>
        /// UserAddress
        /// </summary>
        public string UserAddress { get; set; }

        /// <summary>
        /// UserSalary
        /// </summary>
        public decimal UserSalary { get; set; }

        /// <summary>
        /// UserCate
        /// </summary>
        public int UserCate { get; set; }

        /// <summary>
        /// UserJoinTime
        /// </summary>
        public DateTime UserJoinTime { get; set; }

        /// <summary>
        /// DelFlag
        /// </summary>
        public int DelFlag { get; set; }
    }
}
