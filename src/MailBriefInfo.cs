using UnityEngine;

// A mail in the mail list; m_status 0, 1 or 2.
public class MailBriefInfo {

	public long m_mailID;
	public string m_title = string.Empty;
	public int m_status;
}
