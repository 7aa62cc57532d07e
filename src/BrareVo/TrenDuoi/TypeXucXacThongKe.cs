using UnityEngine;

namespace BrareVo.TrenDuoi
{
    /// <summary>
    /// Tags a cell of the statistics ("soi cau") tables with the series it belongs to: 0 to 2 for
    /// the three dice, 3 for the sum; the toggles show or hide the cells of a series.
    /// </summary>
    public class TypeXucXacThongKe : MonoBehaviour
    {
        public int Type { get; set; }
    }
}
