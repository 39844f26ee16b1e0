using System;

namespace Model
{
    /// <summary>
    /// SG_Id starts as Guid.Empty and SG_Name as null until assigned.
    /// </summary>
    public class ModelSceneGrade
    {
        /// <summary>
        /// SG_Id
        /// </summary>
        public Guid SG_Id { get; set; }

        /// <summary>
        /// SG_Name
        /// </summary>
        public string SG_Name { get; set; }
    }
}
