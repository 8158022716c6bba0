/*
 * Declares a PropertyAttribute subclass with no members, so it carries no data.
 */
using UnityEngine;

namespace BelroTor.Cozy
{
	public class MeridiemTimeAttriute : PropertyAttribute
	{

	}
}
