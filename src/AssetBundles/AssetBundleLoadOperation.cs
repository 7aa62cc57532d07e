/*
 * Defines the load operations that callers can step as enumerators. MoveNext keeps returning true
 * until IsDone reports completion. Asset operations add a typed GetAsset, and the simulation
 * variant wraps an object it already has, so it is finished from the start.
 */
using System.Collections;
using UnityEngine;

namespace AssetBundles
{
	public abstract class AssetBundleLoadOperation : IEnumerator
	{
		public abstract bool Update();

		public abstract bool IsDone();
        
        #region Implement IEnumerator interface

        public object Current
        {
            get { return null; }
        }


        public bool MoveNext()
        {
            // MoveNext only checks IsDone and never calls Update, so something else must drive
            // Update.
            return !IsDone();
        }


        public void Reset()
        {
        }

        #endregion

    } // class AssetBundleLoadOperation : IEnumerator 



	public abstract class AssetBundleLoadAssetOperation : AssetBundleLoadOperation
	{
		public abstract T GetAsset<T>() where T : UnityEngine.Object;
	}



	public class AssetBundleLoadAssetOperationSimulation : AssetBundleLoadAssetOperation
	{
		private Object m_SimulatedObject;


		public AssetBundleLoadAssetOperationSimulation (Object simulatedObject)
		{
			m_SimulatedObject = simulatedObject;
		}


		public override T GetAsset<T>()
		{
			// The as cast gives null when the stored object is null or is not a T.
			return m_SimulatedObject as T;
		}


		public override bool Update()
		{
			return false;
		}


		public override bool IsDone()
		{
			return true;
		}
	}
}
