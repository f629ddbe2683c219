// Stand-in for the product's web service, which can't be had (see WebServer.cs): runs it until
// Enter is pressed or the process is ended.
using System;
using System.IO;
using System.Threading;

namespace WebService
{
  public static class Program
  {
    private const string USAGE = "usage: WebService.exe PORT [-outbox FOLDER] [-timeout SECONDS]\n"
      + "  PORT      loopback port; the service answers at http://127.0.0.1:PORT/webservice/api.asmx\n"
      + "  -outbox   where accepted letters go (default: outbox beside the program)\n"
      + "  -timeout  session timeout in seconds (default: SessionTimeoutSeconds in data/service.xml)";

    public static int Main(string[] _aArgs)
    {
      int nPort = 0, nTimeout = 0;
      string sOutbox = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "outbox");
      for(int i = 1; i + 1 < _aArgs.Length; i += 2)
      {
        if(_aArgs[i] == "-outbox")
          sOutbox = _aArgs[i + 1];
        else if(_aArgs[i] == "-timeout")
          int.TryParse(_aArgs[i + 1], out nTimeout);
      }
      if(_aArgs.Length == 0 || !int.TryParse(_aArgs[0], out nPort) || nPort <= 0 || _aArgs.Length % 2 == 0)
      {
        Console.Error.WriteLine(USAGE);
        return 2;
      }

      WebServer server = new WebServer(nPort, sOutbox, nTimeout);
      server.Start();
      Console.WriteLine("Listening on http://127.0.0.1:{0}/webservice/api.asmx, outbox {1}", nPort, server.Outbox);
      if(Console.IsInputRedirected)
        Thread.Sleep(Timeout.Infinite);
      Console.ReadLine();
      server.Stop();
      return 0;
    }
  }
}
