/*
 * Declares HomeController as a MonoBehaviour with no members, so attaching it adds no behaviour.
 */
using Components;
using Components.BaiduSSO;
using Components.Constant;
using Components.Server.API;
using Components.Server.Websocket;
using Components.Utils;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Home
{
    public class HomeController : MonoBehaviour
    {
    }
}
