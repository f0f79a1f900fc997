using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.GUI
{
	public class MainMenuManager : MonoBehaviour 
	{
		public List<GameObject> Panels;

		// Use this for initialization
		void Start () 
		{
		
		}
	
		// Update is called once per frame
		void Update () 
		{
		
		}

		public void ShowPanelButtonClick(string panelToEnable)
		{
			this.ShowPanel(panelToEnable);
		}

		/// <summary>
		/// Activates the panel whose object name equals the argument and hides all others; an
		/// unknown name hides everything.
		/// </summary>
		private void ShowPanel(string panelToEnable)
		{
			foreach (var panel in Panels)
			{
				panel.SetActive(panel.name == panelToEnable);
			}
		}
	}
}
