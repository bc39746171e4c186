// Stand-in for the gun handling script that FireButton fetches from its object; nothing calls into it.
using UnityEngine;

public class GunHanddle : MonoBehaviour { }
