/*
 * Holds one scene record: a Guid key with a name, grade, decimal price, address and remark, all
 * freely settable.
 */
using System;

namespace Model
{
    public class ModelScene
    {
        public Guid SceneId { get; set; }

        public string SceneName { get; set; }
        public string SceneGrade { get; set; }
        public Decimal ScenePrice { get; set; }
        public string SceneAddress { get; set; }
        public string SceneRemark { get; set; }
    }
}
