using System;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using ECommunicationServerService;
using ECommunicationServerService.service;

[DebuggerStepThrough]
[System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class EDavkyProxy : ClientBase<IEDavkyService>, IEDavkyService
{
	private const int DATA_RELATED_TIMEOUT_FACTOR_MS = 300;
	private const int DEFAULT_LONGER_TIMEOUT_SEC = 8;
	private const int DEFAULT_TIMEOUT_SEC = 5;
	private const int G2_SERVER_RELATED_INCRESED_TIMEOUT_SEC = 12;
	private const int G2_SERVER_RELATED_TIMEOUT_SEC = 8;
	private const int GENERATEESERVICESCALENDARDEFINITION_TIMEOUT_SECONDS = 60;
	private const int GETSCHEDULLEDMESSAGES_TIMEOUT = 5;

	public EDavkyProxy(string endpointConfigurationName, string remoteAddress, ILoginInfoClientSide securityBehaviour)
		: base(endpointConfigurationName, remoteAddress)
	{
		if (securityBehaviour != null)
		{
			Endpoint.Behaviors.Add(new HeaderAddingClientBehavior(securityBehaviour));
		}
	}

	public EDavkyProxy(Binding binding, EndpointAddress remoteAddress, ILoginInfoClientSide securityBehaviour)
		: base(binding, remoteAddress)
	{
		if (securityBehaviour != null)
		{
			Endpoint.Behaviors.Add(new HeaderAddingClientBehavior(securityBehaviour));
		}
	}

	public Version ServerVersion { get; set; }

	public string[] BookOfSubmissionsLoadHCPCodes()
	{
		Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+LoadHCPCodes|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));

		((IClientChannel)Channel).OperationTimeout = TimeSpan.FromSeconds(DEFAULT_TIMEOUT_SEC);
		string[] bosInfos = Channel.BookOfSubmissionsLoadHCPCodes();

		Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-LoadHCPCodes|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), bosInfos == null ? "" : string.Join(",", bosInfos)));

		return bosInfos;
	}

	public string[] BookOfSubmissionsLoadHCPPeople()
	{
		Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+LoadHCPPeople|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));

		((IClientChannel)Channel).OperationTimeout = TimeSpan.FromSeconds(DEFAULT_TIMEOUT_SEC);
		string[] bosInfos = Channel.BookOfSubmissionsLoadHCPPeople();

		Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-LoadHCPPeople|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), bosInfos == null ? "" : string.Join(",", bosInfos)));

		return bosInfos;
	}

	public string[] BookOfSubmissionsLoadHICCodes()
	{
		Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+LoadHICCodes|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));

		((IClientChannel)Channel).OperationTimeout = TimeSpan.FromSeconds(DEFAULT_TIMEOUT_SEC);
		string[] bosInfos = Channel.BookOfSubmissionsLoadHICCodes();

		Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-LoadHICCodes|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), bosInfos == null ? "" : string.Join(",", bosInfos)));

		return bosInfos;
	}

	public ECommunication.eDavky.BookOfSubmissions.BosInfoListDto BookOfSubmissionsLoadInfoRecords(ECommunication.eDavky.BookOfSubmissions.BosListStatusDto status, ECommunication.eDavky.ListSelectorDto selector)
	{
		Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+BookOfSubmissionsLoadInfoRecords|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), status, selector));

		((IClientChannel)Channel).OperationTimeout = TimeSpan.FromSeconds(DEFAULT_TIMEOUT_SEC);
		var record = Channel.BookOfSubmissionsLoadInfoRecords(status, selector);

		Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-BookOfSubmissionsLoadInfoRecords|{1}|{2}|{3}|{4}", ssIntf.DisplayName, DateTime.Now.ToString("o"), status, selector, record));
		return record;
	}

	public string[] BookOfSubmissionsLoadYears()
	{
		Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+LoadYears|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));

		((IClientChannel)Channel).OperationTimeout = TimeSpan.FromSeconds(DEFAULT_TIMEOUT_SEC);
		string[] bosInfos = Channel.BookOfSubmissionsLoadYears();

		Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-LoadYears|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), bosInfos == null ? "" : string.Join(",", bosInfos)));

		return bosInfos;
	}

	public ECommunication.eDavky.Mailboxes.MnInfoListDto MailboxesLoadInfoRecords(ECommunication.eDavky.Mailboxes.MnListStatusDto status, ECommunication.eDavky.ListSelectorDto selector)
	{
		Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+MailboxesLoadInfoRecords|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), status, selector));

		((IClientChannel)Channel).OperationTimeout = TimeSpan.FromSeconds(DEFAULT_TIMEOUT_SEC);
		var record = Channel.MailboxesLoadInfoRecords(status, selector);

		Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-MailboxesLoadInfoRecords|{1}|{2}|{3}|{4}", ssIntf.DisplayName, DateTime.Now.ToString("o"), status, selector, record));
		return record;
	}

	public ECommunication.eDavky.Mailboxes.MailboxRecordDto[] MailboxesLoadMailboxes(ECommunication.eDavky.Mailboxes.MailboxFilterDto filterDto)
	{
		Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+LoadMailboxes|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), filterDto));

		((IClientChannel)Channel).OperationTimeout = TimeSpan.FromSeconds(DEFAULT_TIMEOUT_SEC);
		var mailboxes = Channel.MailboxesLoadMailboxes(filterDto);

		Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-LoadMailboxes|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), filterDto, mailboxes));

		return mailboxes;
	}

	public ECommunication.eDavky.Mailboxes.MailboxMessageRecordDto[] MailboxesLoadMessages(ECommunication.eDavky.Mailboxes.MailboxMessageFilterDto filterDto)
	{
		Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+MailboxesLoadMessages|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), filterDto));

		((IClientChannel)Channel).OperationTimeout = TimeSpan.FromSeconds(DEFAULT_TIMEOUT_SEC);
		var messages = Channel.MailboxesLoadMessages(filterDto);

		Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-MailboxesLoadMessages|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), filterDto, messages));

		return messages;
	}

	public string[] MailboxesLoadYears()
	{
		Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+MailboxesLoadYears|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));

		((IClientChannel)Channel).OperationTimeout = TimeSpan.FromSeconds(DEFAULT_TIMEOUT_SEC);
		string[] bosInfos = Channel.MailboxesLoadYears();

		Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-MailboxesLoadYears|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), bosInfos == null ? "" : string.Join(",", bosInfos)));

		return bosInfos;
	}

	private static BooleanSwitch ssIntf = new BooleanSwitch(typeof(EDavkyProxy).Name.ToLowerInvariant(), $"Protokoluje rozhranni {typeof(EDavkyProxy)}", "1");
	private static BooleanSwitch ssIntfData = new BooleanSwitch(typeof(EDavkyProxy).Name.ToLowerInvariant() + "Data", $"Protokoluje rozhranni {typeof(EDavkyProxy)} Data", "0");
}
