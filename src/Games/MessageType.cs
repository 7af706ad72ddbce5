/*
 * String keys for FacadeManager messages. A sender and its subscriber must use the same constant,
 * such as LOAD_SCENE from AppInit to loadScene.
 */
namespace Games
{
	public class MessageType
	{
        public const string INIT_GAME  =   "init_game";
		public const string LOAD_SCENE = "load_scene";	//说明：当传进一个正确场景地址时，游戏会进入场景。
		public const string SHOW_HIDE_ROOT_UI ="show_hide_root_ui";

        public const string SHOW_HIDE_LIST_UI = "show_hide_list_ui";
        public const string LOOK_AT_CAMERA = "look_at_camera";
        public const string FILM_PLAYING = "film_play";

	}
}
