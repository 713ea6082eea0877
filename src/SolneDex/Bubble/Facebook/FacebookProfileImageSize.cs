/*
 * Facebook profile image sizes; the names are lowercase, so ToString yields lowercase text.
 */
using UnityEngine;

namespace SolneDex.Bubble.Facebook
{
	public enum FacebookProfileImageSize
	{
		large,
		normal,
		small,
		square
	}
}
