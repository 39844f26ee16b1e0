/*
 * Declares nine hotkey actions with fixed values 0 to 8, usable as stable identifiers.
 */
namespace VelnoFen.HotKey
{
    /// <summary>
    ///  热键枚举类
    /// 定义所需要的热键
    /// </summary>
    public enum EHotKeySetting
    {
        全屏 = 0,

        截图 = 1,

        播放 = 2,

        前进 = 3,

        后退 = 4,

        保存 = 5,

        打开 = 6,

        新建 = 7,
        删除 = 8
    }
}
