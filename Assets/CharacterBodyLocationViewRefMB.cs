/*
 * Holds inspector-set data for the body boxes: for each part a bone transform, plus a box offset
 * and size, with each left/right limb pair sharing one offset and size. It also holds the cleave
 * receiver. In the editor, when the object is selected, it draws every assigned box as a
 * translucent cube in its bone's space. That lets the boxes be tuned against the rig before
 * CharacterBodyLocationManager builds matching colliders from the same values.
 */
using UnityEngine;

public class CharacterBodyLocationViewRefMB : MonoBehaviour
{
	public Transform HeadParent;
	public Vector3 HeadOffset;
	public Vector3 HeadSize;

	/// <summary>
	/// Both upper arms read this one offset and size, so one edit moves both boxes, each in its own
	/// bone's local frame.
	/// </summary>
	public Transform RUpperArmParent;
	public Transform LUpperArmParent;
	public Vector3 UpperArmOffset;
	public Vector3 UpperArmSize;

	public Transform RLowerArmParent;
	public Transform LLowerArmParent;
	public Vector3 LowerArmOffset;
	public Vector3 LowerArmSize;

	public Transform TorsoParent;
	public Vector3 TorsoOffset;
	public Vector3 TorsoSize;

	public Transform RUpperLegParent;
	public Transform LUpperLegParent;
	public Vector3 UpperLegOffset;
	public Vector3 UpperLegSize;

	public Transform RLowerLegParent;
	public Transform LLowerLegParent;
	public Vector3 LowerLegOffset;
	public Vector3 LowerLegSize;

	/// <summary>
	/// CharacterBodyLocationManager assigns its compound trigger to this receiver's Volume.
	/// </summary>
	public CleaveReceiver CleaveReceiver;

	/// <summary>
	/// Each bone with no transform assigned is skipped, so a partly set-up rig still draws its
	/// other boxes.
	/// </summary>
	private void OnDrawGizmosSelected()
	{
		if (HeadParent != null)
		{
			// The matrix uses the bone's position, rotation and lossy scale, so offset and size
			// are drawn in bone-local space, as BoxCollider center and size are.
			Gizmos.matrix = Matrix4x4.TRS(HeadParent.position, HeadParent.rotation, HeadParent.lossyScale);
			// Colors set the part apart: dark red head, red torso, green arms, blue legs, with
			// lower segments darker than upper ones and both sides alike.
			Gizmos.color = new Color(0.25f, 0, 0, 0.5f);
			Gizmos.DrawCube(HeadOffset, HeadSize);
		}

		if (LUpperArmParent != null)
		{
			Gizmos.matrix = Matrix4x4.TRS(LUpperArmParent.position, LUpperArmParent.rotation, LUpperArmParent.lossyScale);
			Gizmos.color = new Color(0, 1, 0, 0.5f);
			Gizmos.DrawCube(UpperArmOffset, UpperArmSize);
		}

		if (LLowerArmParent != null)
		{
			Gizmos.matrix = Matrix4x4.TRS(LLowerArmParent.position, LLowerArmParent.rotation, LLowerArmParent.lossyScale);
			Gizmos.color = new Color(0, 0.25f, 0, 0.5f);
			Gizmos.DrawCube(LowerArmOffset, LowerArmSize);
		}

		if (RUpperArmParent != null)
		{
			Gizmos.matrix = Matrix4x4.TRS(RUpperArmParent.position, RUpperArmParent.rotation, RUpperArmParent.lossyScale);
			Gizmos.color = new Color(0, 1, 0, 0.5f);
			Gizmos.DrawCube(UpperArmOffset, UpperArmSize);
		}

		if (RLowerArmParent != null)
		{
			Gizmos.matrix = Matrix4x4.TRS(RLowerArmParent.position, RLowerArmParent.rotation, RLowerArmParent.lossyScale);
			Gizmos.color = new Color(0, 0.25f, 0, 0.5f);
			Gizmos.DrawCube(LowerArmOffset, LowerArmSize);
		}

		if (TorsoParent != null)
		{
			Gizmos.matrix = Matrix4x4.TRS(TorsoParent.position, TorsoParent.rotation, TorsoParent.lossyScale);
			Gizmos.color = new Color(1, 0, 0, 0.5f);
			Gizmos.DrawCube(TorsoOffset, TorsoSize);
		}

		if (RUpperLegParent != null)
		{
			Gizmos.matrix = Matrix4x4.TRS(RUpperLegParent.position, RUpperLegParent.rotation, RUpperLegParent.lossyScale);
			Gizmos.color = new Color(0, 0, 1, 0.5f);
			Gizmos.DrawCube(UpperLegOffset, UpperLegSize);
		}

		if (RLowerLegParent != null)
		{
			Gizmos.matrix = Matrix4x4.TRS(RLowerLegParent.position, RLowerLegParent.rotation, RLowerLegParent.lossyScale);
			Gizmos.color = new Color(0, 0, 0.25f, 0.5f);
			Gizmos.DrawCube(LowerLegOffset, LowerLegSize);
		}

		if (LUpperLegParent != null)
		{
			Gizmos.matrix = Matrix4x4.TRS(LUpperLegParent.position, LUpperLegParent.rotation, LUpperLegParent.lossyScale);
			Gizmos.color = new Color(0, 0, 1, 0.5f);
			Gizmos.DrawCube(UpperLegOffset, UpperLegSize);
		}

		if (LLowerLegParent != null)
		{
			Gizmos.matrix = Matrix4x4.TRS(LLowerLegParent.position, LLowerLegParent.rotation, LLowerLegParent.lossyScale);
			Gizmos.color = new Color(0, 0, 0.25f, 0.5f);
			Gizmos.DrawCube(LowerLegOffset, LowerLegSize);
		}
	}
}
