/*
 * MonoBehaviour component with no members, so attaching it adds no behavior.
 */
using static ConfigEngine;
using UnityEngine;

using UnityEngine.SceneManagement;

public class CrashEngine : MonoBehaviour
{
   
}
