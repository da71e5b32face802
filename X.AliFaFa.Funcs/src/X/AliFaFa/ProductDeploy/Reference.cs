using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

// 
// 此代码由 wsdl 自动生成，版本=4.0.30319.1。
// 


namespace X.AliFaFa.Funcs.X.AliFaFa.ProductDeploy
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://service.example/")]
    public enum RequestState
    {

        /// <remarks/>
        Exception,

        /// <remarks/>
        NotExistUser,

        /// <remarks/>
        Idle,

        /// <remarks/>
        ApplyService,

        /// <remarks/>
        ApplyServiceDone,

        /// <remarks/>
        ApplyServiceFail,

        /// <remarks/>
        CancelService,

        /// <remarks/>
        CancelServiceDone,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void CheckTokenCompletedEventHandler(object sender, CheckTokenCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void LoginCompletedEventHandler(object sender, LoginCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void ServerTimeCompletedEventHandler(object sender, ServerTimeCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void ASManangerRequestCompletedEventHandler(object sender, ASManangerRequestCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void ASGetManageRequestStatueCompletedEventHandler(object sender, ASGetManageRequestStatueCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void ASGetModifyUserInfoCompletedEventHandler(object sender, ASGetModifyUserInfoCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void ASGetConnectTokenCompletedEventHandler(object sender, ASGetConnectTokenCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void AdminAddNewUserCompletedEventHandler(object sender, AdminAddNewUserCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void AdminModifyAccountCompletedEventHandler(object sender, AdminModifyAccountCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void AdminCheckUserInfoCompletedEventHandler(object sender, AdminCheckUserInfoCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void AdminChangePasswordCompletedEventHandler(object sender, AdminChangePasswordCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void ASMarkRequestResultCompletedEventHandler(object sender, ASMarkRequestResultCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void ASCancelManagerRequestCompletedEventHandler(object sender, ASCancelManagerRequestCompletedEventArgs e);
}
