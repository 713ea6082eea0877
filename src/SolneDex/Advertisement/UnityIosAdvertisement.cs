/*
 * An iOS subclass that adds nothing to the shared Unity Ads wrapper.
 */
using UnityEngine;
using SolneDex.Advertisement;
namespace SolneDex.Advertisement
{
	public class UnityIosAdvertisement : UnityAdvertisement
	{
		public UnityIosAdvertisement ()
		{
		}
	}
}
