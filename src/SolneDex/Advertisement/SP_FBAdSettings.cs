using UnityEngine;

namespace SolneDex.Advertisement
{
}
