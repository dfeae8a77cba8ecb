/*
 * Declares the abstract contract for a store of measurement data: device bytes or lists come in
 * through the ProcessNewData overloads, and callers read chosen data types back with GetData, save
 * them, or clear them. The class holds no state of its own beyond a point counter, so every
 * behavior comes from subclasses.
 */
using System;

namespace VersaSTATControl
{
	/// <summary>
	/// Summary description for Data.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible( false )]
	public abstract class Data
	{
		#region Constructor

		public Data()
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// A virtual auto-property with no logic here, so a subclass may override how the count of
		/// ready points is reported.
		/// </summary>
		public virtual int NumPointsReady{get; set;}

		#endregion

		#region Methods

		public abstract void Save(string strFilePath);
		public abstract void Clear();
		public abstract void ClearOverloaded();
		public abstract void ClearSelected();
		public abstract double[] GetData(string strType,int iStart,int iCount,bool bNegate,bool bLog,String strMath,bool bInverse);
		public abstract string GetDataTypes();
		public abstract void ProcessNewData(byte[] byteData);
		public abstract void ProcessNewData(System.Collections.ArrayList alData);
		public abstract void ProcessNewAdvAuxData(float fCh0,float fCh1,float fCh2,float fCh3,float fTime);
		public abstract int NumPointsTransferredToPc2();
		public abstract uint SegmentsAvailable();
		public abstract VersaStatCommonDefinitions.ACCalType GetCalType();
		public abstract void SetCalType(VersaStatCommonDefinitions.ACCalType eCalType);		
		public abstract void Dispose();
		public abstract void ResetGeneratedData();
		public abstract string[] GetComment(int iStart, int iNumPoints);
		public abstract void ProcessLastPoint();
		public abstract void RawDataMemCleanup();

		#endregion 
	}
}
