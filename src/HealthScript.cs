/*
 * Empty component; it defines no fields or methods.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class HealthScript : MonoBehaviour {
}
