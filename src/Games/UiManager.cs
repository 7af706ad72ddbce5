/*
 * A singleton created on first call, not a MonoBehaviour, that holds two container GameObjects.
 * init runs prload, and gameover activates gameContainer, which must be assigned first or
 * SetActive throws NullReferenceException.
 */
using System.Collections;
using UnityEngine;
namespace Games
{
    public class UiManager
    {
        private static UiManager _instance;
        private bool m_isinit;

        public GameObject bloodGroupContainer;
        public GameObject gameContainer;

        public static UiManager instance()
        {
            if (_instance == null)
            {
                _instance = new UiManager();
            }
            return _instance;
        }

        public void init()
        {
            prload();
        }

        public void Update()
        {
            if (!m_isinit) return;
        }

        void updateList(ArrayList list)
        {
        }

        void prload()
        {

        }

        public void removeAll()
        {

        }

        public void gameover()
        {
            gameContainer.SetActive(true);
        }
    }

}
