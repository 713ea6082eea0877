using UnityEngine;

namespace SolneDex.Advertisement.Inmobi
{
}
