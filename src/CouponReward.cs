/*
 * Popup listing coupon rewards in a grid. setContent rebuilds the grid with one CommonReward per
 * entry, and show and onCloseClick toggle the popup together with the screen mask.
 */
using UnityEngine;
using PrivetorUtilities;

public class CouponReward : MonoBehaviour
{
		public UIGrid grid;
		public GameObject rewardPrefab;

		// Use this for initialization
		void Start()
		{

		}

		// Update is called once per frame
		void Update()
		{

		}

		public void setContent(QuestRewardNewVO[] rs)
		{
				// Old entries are removed first, so a null array leaves the grid empty instead of
				// showing earlier rewards.
				Utils.clearAllChild(this.grid.transform);
				if (null == rs)
						return;
				foreach(QuestRewardNewVO q in rs)
				{
					 CommonReward r = (Instantiate(this.rewardPrefab) as GameObject).GetComponent<CommonReward>();
					r.gameObject.transform.parent = this.grid.transform;
					r.gameObject.transform.localScale = Vector3.one;
					r.gameObject.transform.localPosition = new Vector3(0, 0, -10);
					r.SetContent(q);
				}
				// All children were placed at the same position, so the grid is asked to lay them
				// out.
				this.grid.repositionNow = true;
		}

		public void show()
		{
				gameObject.SetActive(true);
				MainContainer.ShowScreenMask(true, false, false, null, null, 0.6f);
		}

		public void onCloseClick()
		{
				gameObject.SetActive(false);
				MainContainer.ShowScreenMask(false, false, false, null, null, 0.6f);
		}
}
