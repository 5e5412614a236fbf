/*
 * Captures Unity log messages while the component is enabled. Ordinary entries are kept as a short
 * history, and each error or exception is sent with that history as JSON through a DApiAccess
 * component that Awake adds to the same object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DinosaurLib;

/// <summary>
/// G2G ログ送信クラス
/// </summary>
public class ErrorLogSend : MonoBehaviour
{
	//==================================================
	//	定数
	//==================================================

	const int LogMax = 20;					//ログ最大数

	//==================================================
	//	変数
	//==================================================

	DApiAccess cAccess;						//dApiAccess

	//==================================================
	//	オブジェクト
	//==================================================

	private Object thisLock = new Object();
	/// <summary>
	/// Holds ErrorLogInfo entries for Log and Assert messages. Warnings never reach it, and errors
	/// or exceptions empty it.
	/// </summary>
	private Queue logQueue = new Queue();

	//==================================================
	//	関数定義
	//==================================================

	#region unity関数

	void Awake()
	{
		cAccess = gameObject.AddComponent<DApiAccess>();
	}

	void OnEnable()
	{
		Application.RegisterLogCallback(HandleLog);
	}

	void OnDisable()
	{
		Application.RegisterLogCallback(null);
	}

	private void HandleLog(string condition, string stackTrace, LogType type)
	{
		if (type == LogType.Warning)
		{
			//警告は送信対象外
			return;
		}

		// The lock serialises every read and change of logQueue.
		lock (thisLock)
		{
			if (type == LogType.Error || type == LogType.Exception)
			{
				List<ErrorLogInfo> SendLog = new List<ErrorLogInfo>();

				ErrorLogData SendData = new ErrorLogData();
				SendData.logType = (int)type;
				SendData.logInfo = new List<ErrorLogInfo>();

				ErrorLogInfo infoData;

				while (logQueue.Count > 0)
				{
					//履歴取得
					infoData = (ErrorLogInfo)logQueue.Dequeue();
					SendLog.Add(infoData);
				}

				//エラーログ設定
				infoData = new ErrorLogInfo();
				infoData.condition = condition;
				infoData.stackTrace = stackTrace;
				infoData.type = type.ToString();
				SendLog.Add(infoData);

				// SendLog holds the oldest history entry first and the current error last. Walking
				// it backwards puts the error first, followed by the history from newest to
				// oldest.
				for (int i = SendLog.Count - 1; 0 <= i; i--)
				{
					SendData.logInfo.Add(SendLog[i]);
				}

				string SendString = LitJson.JsonMapper.ToJson(SendData);

				//ログ送信
				StartCoroutine(cAccess.SetUnityErrorLog((int)type, SendString));
				
				logQueue.Clear();
			}
			else
			{
				// The oldest entry is dropped only when the queue already holds more than LogMax,
				// so at most LogMax + 1 entries are kept.
				if (logQueue.Count > LogMax)
				{
					logQueue.Dequeue();
				}

				ErrorLogInfo logInfo = new ErrorLogInfo();
				logInfo.condition = condition;
				logInfo.stackTrace = stackTrace;
				logInfo.type = type.ToString();
				logQueue.Enqueue(logInfo);
			}
		}

	}

	#endregion

	#region 定義

	/// <summary>
	/// エラーログ格納用
	/// </summary>
	[System.Serializable]
	public class ErrorLogData
	{
		public int logType { get; set; } //ログタイプ
		public List<ErrorLogInfo> logInfo { get; set;}//ログデータ
	}

	/// <summary>
	/// エラーログ格納用
	/// </summary>
	public class ErrorLogInfo
	{
		public string condition { get; set; } //内容
		public string stackTrace { get; set; } //スタックトレース
		public string type { get; set; } //タイプ
	}

	#endregion

}
