/*
 * A ListView that turns on double buffering in its constructor.
 */
using System.Windows.Forms;
namespace 批量搜索大师
{
    /// <summary>
    /// 双缓冲的ListView,减少结果列表刷新时的闪烁
    /// </summary>
    public class Dlistview : ListView
    {
        public Dlistview()
        {
            this.DoubleBuffered = true;
        }
    }
}
