/*
 * Empty MonoBehaviour that SceneLoad attaches to a throwaway object to run coroutines.
 */
using UnityEngine;

namespace Toolbox
{
    public class Surrogate : MonoBehaviour
    {
    }
}
