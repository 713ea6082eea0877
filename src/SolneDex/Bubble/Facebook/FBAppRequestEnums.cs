/*
 * Facebook app request action kinds, including Undefined, and Pending or Deleted states.
 */
using UnityEngine;

namespace SolneDex.Bubble.Facebook
{
	public enum FBAppRequestActionType
	{
		Send,
		AskFor,
		Turn,
		
		Undefined
	}
	
	public enum FBAppRequestState
	{
		Pending,
		Deleted
	}
};
