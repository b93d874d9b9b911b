/*
 * Editor-only holder of social gaming test data, placed beside EditorSocialGaming; SocialGamingManager
 * removes it at Start.
 */
using UnityEngine;

public class EditorSocialGamingTestData : MonoBehaviour
{
}
