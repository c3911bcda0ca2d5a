/*
 * Builds a list of login accounts and saves it as account.json in device storage. On start it
 * loads that file, or uses an empty list when the file is missing. It then registers each entry
 * with the account selection UI, using the entry's list index.
 */
using VallezaFramework;
using HotFix;
using System.Collections.Generic;
using UnityEngine;
using FileOperationComponent = VallezaFramework.FileOperationComponent;


public class AccountLocalLoadSceneComponent : SceneComponent {
	public List<LoginData> loginData;

	/// <summary>
	/// Clears any loaded accounts and overwrites account.json with 51 generated entries, for i from
	/// 1 to 51. User name, password and name are all "mr" plus the index, for example "mr1" through
	/// "mr51".
	/// </summary>
	public void SaveToLocal() {
		loginData.Clear();
		for (int i = 1; i <= 51; i++) {
			LoginData temp = new LoginData();
			temp.userName = "mr" + i;
			temp.password = "mr" + i;
			temp.name = "mr" + i;
			loginData.Add(temp);
		}
		string json = JsonUtil.ToJson(loginData);
		FileOperationComponent.SaveTextToLoad(DataFrameComponent.Path_DeviceStorage(false), "account.json", json);
	}
	public override void StartComponent() {
		if (System.IO.File.Exists(DataFrameComponent.Path_DeviceStorage(false) + "/account.json")) {
			loginData = JsonUtil.FromJson<List<LoginData>>(FileOperationComponent.GetTextToLoad(
				DataFrameComponent.Path_DeviceStorage(false),
				"account.json"));
		}
		else {
			loginData = new List<LoginData>();
		}
		// An empty list registers no items.
		for (int i = 0; i < loginData.Count; i++) {
			ListenerFrameComponent.Instance.accountSelect.AddAccountSelectItem(i, loginData[i].userName,
				loginData[i].password, loginData[i].name);
		}
	}

	public override void EndComponent() { }
}
