// Stand-in for cgmserverlib's MedicalNetParticipantDatabase (the vendor's MedicalNet participant data under the
// server root), which cannot be had here: there is no such data, so Create gives null and no lookup is made.
using System.Xml;

namespace cgmserverlib
{
	public class MedicalNetParticipantDatabase
	{
		private MedicalNetParticipantDatabase()
		{
		}

		/// <summary>
		/// The participant data under <paramref name="valvivexRootDir"/>; null, as none is installed here.
		/// </summary>
		public static MedicalNetParticipantDatabase Create(string valvivexRootDir)
		{
			return null;
		}

		public XmlElement LookupMedicalNetParticipant(string icp)
		{
			return null;
		}
	}
}
