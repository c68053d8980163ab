namespace Infra.InfraWS {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void DajKursCompletedEventHandler(object sender, DajKursCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void PobierzBankiCompletedEventHandler(object sender, PobierzBankiCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void PobierzWalutyCompletedEventHandler(object sender, PobierzWalutyCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void PobierzWalutyDlaBankuCompletedEventHandler(object sender, PobierzWalutyDlaBankuCompletedEventArgs e);
}
