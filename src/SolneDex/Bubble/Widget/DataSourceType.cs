/*
 * Widget data source choice: None (0), Main or Sub.
 */
using UnityEngine;

namespace SolneDex.Bubble.Widget
{
    public enum DataSourceType
    {
        None,
        Main,
        Sub
    }
}
