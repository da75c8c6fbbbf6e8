/*
 * Scene-wide single instance with no behavior of its own, reached through Singleton Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUI : Singleton<GameUI>
{

}
