/*
 * Pools clones of a template object as children of this transform; every loop starts at index 1,
 * so the first child is never handed out. Get returns the first inactive clone and moves it to the
 * last sibling. When none is free and the child count exceeds a positive max, it reuses the clone
 * at index 1 even if active; otherwise it creates a new one.
 */
using UnityEngine;

namespace epic.common {
	public class ObjectPool : MonoBehaviour 
	{
		[SerializeField] private GameObject obj;
		[SerializeField] private int max;
		[SerializeField] private int count = 20;
		
		public void Init()
		{
			obj.SetActive (false);
			
			for(int i = 0; i < count; i++)
			{
				GameObject item = Instantiate(obj, this.transform);
				item.SetActive(false);
			}
		}
		
		public GameObject Get()
		{
			
			for(int i = 1; i < this.transform.childCount; i++)
			{
				Transform item = this.transform.GetChild(i);
				
				if (!item.gameObject.activeSelf)
				{
					item.SetSiblingIndex(this.transform.childCount + 1);
					item.gameObject.SetActive(true);
					return item.gameObject;
				}
			}
			
			// With max at zero or below, the pool grows without limit.
			if (max > 0 && this.transform.childCount > max)
			{
				ResetSiblingIndex();

				Transform tf = this.transform.GetChild(1);
				tf.SetSiblingIndex(this.transform.childCount + 1);
				tf.gameObject.SetActive(true);
				return tf.gameObject;
				
			}
			
			GameObject _obj = Instantiate(obj, this.transform);
			_obj.transform.SetSiblingIndex(this.transform.childCount + 1);
			_obj.SetActive(true);
			return _obj;
		}
		
		public void Reset()
		{
			for(int i = 1; i < this.transform.childCount; i++)
			{
				Transform tf = this.transform.GetChild(i);
				tf.gameObject.SetActive(false);
			}
		}

		private void ResetSiblingIndex()
		{
			for(int i = 1; i < this.transform.childCount; i++)
			{
				Transform tf = this.transform.GetChild(i);
				tf.SetSiblingIndex(i);
			}
		}
	}

}
