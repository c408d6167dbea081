using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Posts forms to the game's PHP server at ServerUrl and hands each reply's text to its callback once
/// it has arrived.
/// </summary>
public class PHPHandler : MonoBehaviour {
	
	public enum Action { GetUser, SubmitHighScore }
	
	public delegate void Callback(string text);
	
	public string ServerUrl = "http://localhost:8080/";
	
	private List<WWW> m_requests = new List<WWW>();
	
	private List<Callback> m_callbacks = new List<Callback>();
	
	public void Request(WWWForm form, Action action) {
		Request(form, action, null);
	}
	
	public void Request(WWWForm form, Action action, Callback callback) {
		form.AddField("action", action.ToString());
		m_requests.Add(new WWW(ServerUrl, form));
		m_callbacks.Add(callback);
	}
	
	void Update() {
		for(int i = 0; i < m_requests.Count; i++) {
			if(m_requests[i].isDone) {
				WWW www = m_requests[i];
				Callback callback = m_callbacks[i];
				m_requests.RemoveAt(i);
				m_callbacks.RemoveAt(i);
				i--;
				
				if(null != callback) {
					callback(www.text);
				}
			}
		}
	}
}
