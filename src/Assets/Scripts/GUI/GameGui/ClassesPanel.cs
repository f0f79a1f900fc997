/*
 * Shows one button from ClassButtons at a time and cycles through them. Awake shows the first
 * button, and SetNextButton and SetPreviousButton step the shared activeButton index with
 * wraparound before redrawing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Assets.Scripts.GUI.GameGui
{
    public class ClassesPanel : MonoBehaviour
    {
		public List<Button> ClassButtons;

		private int activeButton = 0;

        private void Awake()
        {
            this.ShowButton(this.activeButton);
        }

		public void SetNextButton()
		{
            Debug.Log("Lol");
			// Increments and then wraps: with 3 buttons, index 2 becomes 3, and 3 % 3 gives 0.
			this.activeButton = (++this.activeButton) % this.ClassButtons.Count;
            this.ShowButton(this.activeButton);
		}

        public void SetPreviousButton()
        {
            // Below zero wraps to the last button: with 3 buttons, 0 goes to -1 and then to 2.
            this.activeButton = (--this.activeButton) < 0 ? this.ClassButtons.Count-1 : this.activeButton;
            this.ShowButton(this.activeButton);
        }

        private void ShowButton(int number)
        {
            Debug.Log("Show button " + number);
            for (int i = 0; i < this.ClassButtons.Count; i++)
                this.ClassButtons[i].gameObject.SetActive(i == this.activeButton);
        }
    }
}
