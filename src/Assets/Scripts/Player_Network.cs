using Photon.Pun;
using UnityEngine;

public class Player_Network : MonoBehaviour
{
	public PhotonTransformView t_view;
}
