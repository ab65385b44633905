using System;
using System.Reflection;
using System.Runtime.InteropServices;


namespace Infragistics.Win.UltraWinGrid.Design
{
    #region IWebBrowser2 interface

    [ComImport, DefaultMember("Name"), Guid("d30c1661-cdaf-11d0-8a3e-00c04fc9e26e"),
    TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual |
    TypeLibTypeFlags.FDispatchable)]
    internal interface IWebBrowser2
    {
        // Summary:
        //     Navigates to the previous item in the history list.
        [DispId(100)]
        void GoBack();
        //
        // Summary:
        //     Navigates to the next item in the history list.
        [DispId(101)]
        void GoForward();
        //
        // Summary:
        //     Navigates to the Microsoft® Internet Explorer home (or start) page.
        [DispId(102)]
        void GoHome();
        //
        // Summary:
        //     Navigates to the Microsoft® Internet Explorer search page.
        [DispId(103)]
        void GoSearch();
        //
        // Parameters:
        //   URL:
        //     Type: BSTR
        //
        //     A string value that contains the URL to which to navigate. This should be
        //     either a fully qualified URL or a local file.
        //
        //   Flags:
        //     Type: VARIANT*Optional.
        //
        //     (Long) Specifies whether to keep a cached result. This parameter can be one
        //     of the values from the BrowserNavConstants enumeration. The default value
        //     is navNoReadFromCache|navNoWriteToCache.
        //
        //   TargetFrameName:
        //     Type: VARIANT*Optional.
        //
        //     A string value that contains the name of the frame in which to display the
        //     resource, or one of the constants listed in the Remarks section. The default
        //     value is an empty string.
        //
        //   PostData:
        //     Type: VARIANT*Optional.
        //
        //     A value that contains data to send to the server. The value can be any array
        //     of bytes. If PostData contains data, the POST data must be preceded by headers.
        //     To send POST data without specifying custom headers, specify "Content-Type:\r\n\r\n".
        //     A null value indicates that there is no POST data. If null, specify NULL
        //     instead of VT_EMPTY.
        //
        //   Headers:
        //     Type: VARIANT*Optional.
        //
        //     A string value that contains the additional HTTP headers to send to the server.
        //     Null values or empty strings are ignored.
        //
        // Summary:
        //     Navigates to a resource identified by a URL.
        [DispId(104)]
        void Navigate([MarshalAs(UnmanagedType.BStr)] string URL, [Optional] ref object Flags, [Optional] ref object TargetFrameName, [Optional] ref object PostData, [Optional] ref object Headers);
        //
        // Summary:
        //     Reloads the file or page currently displayed in the Microsoft® Internet Explorer
        //     control.
        [DispId(-550)]
        void Refresh();
        //
        //
        // Parameters:
        //   Level:
        //     Type: VARIANT*
        //
        //     The refresh options for the browser control. This parameter can contain a
        //     RefreshConstants value or, if there might be more than one ActiveX® control
        //     object embedded in the HTML page, the index of the ActiveX control object.
        //     Use this second option for pages with ActiveX control objects that require
        //     tabbing among the controls.
        //
        // Summary:
        //     Reloads the current page with the specified refresh option.
        [DispId(105)]
        void Refresh2([Optional] ref object Level);
        //
        // Summary:
        //     Stops any pending navigation or download, and frees any associated resources.
        [DispId(106)]
        void Stop();
        //
        // Summary:
        //     Retrieves the AutomationReturns the automation object for the application
        //     that is hosting the ADDR_SHDOCVW![img63.jpg] library (object model).
        //
        // Return Value:
        //     Type: IDispatch**
        //
        //     Returns the application's automation object or NULL if the automation object
        //     is unavailable.
        [DispId(200)]
        [return: MarshalAs(UnmanagedType.Interface)]
        object GetApplication();
        //
        // Summary:
        //     Retrieves the automation object of the parent of the specified object. It
        //     is typically used to find the parent frame of a HTML iframe object.
        //
        // Returns:
        //     Type: IDispatch**
        //
        //     Returns the parent object's automation object or NULL if the automation object
        //     is unavailable.
        [DispId(201)]
        [return: MarshalAs(UnmanagedType.Interface)]
        object GetParent();
        //
        // Summary:
        //     Retrieves the container's IDispatch interface of the specified object.
        //
        // Returns:
        //     Type: IDispatch**
        //
        //     Returns a pointer to a pointer to the object's IDispatch interface. Returns
        //     S_OK if successful, or an error value otherwise. If the IWebBrowser2 container
        //     object does not contain any objects the value is E_FAIL.
        [DispId(202)]
        [return: MarshalAs(UnmanagedType.Interface)]
        object GetContainer();
        //
        //
        // Returns:
        //     Type: IDispatch**
        //
        //     Returns the HTML document object associated with the browser or NULL if the
        //     automation object is unavailable.
        [DispId(203)]
        [return: MarshalAs(UnmanagedType.Interface)]
        object GetDocument();
        //
        // Remarks:
        //     Reading this property is a client version of the Microsoft® Win32® GetParent
        //     function. If an object has a parent window, this property is false; otherwise,
        //     it is TRUE. For example, for Microsoft® Internet Explorer, the property is
        //     FALSE for child windows, such as frames, and TRUE for top-level windows.
        [DispId(204)]
        bool TopLevelContainer { get; }

        // Summary:
        //     Retrieves the type of the document (not of the container).
        [DispId(205)]
        string Type { get; }

        // Summary:
        //     Gets or sets the left position of the object.
        [DispId(206)]
        int Left { get; set; }
        //
        // Summary:
        //     Gets or sets the top position of the object.
        [DispId(207)]
        int Top { get; set; }
        //
        // Summary:
        //     Gets or sets the width of the object.
        [DispId(208)]
        int Width { get; set; }
        //
        // Summary:
        //     Gets or sets the height of the object.
        [DispId(209)]
        int Height { get; set; }
        //
        // Summary:
        //     Retrieves the short (UI-friendly) name of the URL that is currently displayed
        //     in the browser.
        //
        // Remarks:
        //     Property values are determined by the type of file downloaded. For example,
        //     if the URL points to a Web page, some HTML documents subsequently retrieved
        //     might set the name property for the IWebBrowser2 interface based on the page's
        //     <TITLE> tag.
        [DispId(210)]
        string LocationName { get; }
        //
        // Summary:
        //     Gets the full URL of the currently displayed document.
        [DispId(211)]
        string LocationURL { get; }

        // Summary:
        //     Gets a value that indicates whether the object is engaged in a navigation
        //     or downloading operation.
        [DispId(212)]
        bool Busy { get; }

        // Summary:
        //     Closes the Microsoft® Internet Explorer application.
        [DispId(300)]
        void Quit();

        // Parameters:
        //   pcx:
        //     Type: LONG*
        //
        //     Pointer to the width, in pixels, to be converted. When the method returns,
        //     contains the converted width.
        //
        //   pcy:
        //     Type: LONG*
        //
        //     Pointer to the height, in pixels, to be converted. When the method returns,
        //     contains the converted height.
        //
        // Summary:
        //     Converts client coordinates, or dimensions, to window coordinates, or dimensions,
        //     in pixels.
        [DispId(301)]
        void ClientToWindow(ref int pcx, [In, Out] ref int pcy);

        // Parameters:
        //   Property:
        //     Type: BSTR
        //
        //     A string value that specifies the parameter name.
        //
        //   vtValue:
        //     Type: VARIANT
        //
        //     VARIANT that specifies the property value.
        //
        // Summary:
        //     Sets a custom property for the IWebBrowser2 container object.
        [DispId(302)]
        void PutProperty(string Property, object vtValue);


        // Parameters:
        //   Property:
        //     Type: BSTR
        //
        //     A string value that specifies the parameter name.
        //
        // Summary:
        //     Retrieves a custom property associated for the IWebBrowser2 container object.
        [DispId(303)]
        object GetProperty(string Property);
        //
        // Summary:
        //     Retrieves the name of the application window (Microsoft® Internet Explorer).
        [DispId(0)]
        string Name { get; }
        //
        // Remarks:
        //     If this object does not have a window, -1 is returned.
        [DispId(-515)]
        int HWND { get; }
        //
        // Summary:
        //     Retrieves the full path and name of the parent of the application (Microsoft®
        //     Internet Explorer).
        [DispId(400)]
        string FullName { get; }
        //
        // Summary:
        //     Retrieves the path to the application (for example, C:pathiexplore.exe).
        [DispId(401)]
        string Path { get; }

        // Summary:
        //     Gets or sets a value that determines whether the object is visible or hidden.
        [DispId(402)]
        bool Visible { get; set; }

        // Summary:
        //     Gets or sets a value that determines whether the object's status bar is displayed
        //     or hidden.
        [DispId(403)]
        bool StatusBar { get; set; }

        /// <summary>
        /// Gets or sets the text of the status bar. It keeps its place between StatusBar and
        /// ToolBar because the vtable order above depends on it.
        /// </summary>
        [DispId(404)]
        string StatusText { get; set; }

        // Summary:
        //     Gets or sets a value that determines whether the object's toolbar is displayed
        //     or hidden.
        [DispId(405)]
        int ToolBar { get; set; }

        // Summary:
        //     Gets or sets a value that determines whether the object's menu bar is hidden
        //     or visible. Read/write Boolean.
        [DispId(406)]
        bool MenuBar { get; set; }

        // Summary:
        //     Gets or sets a value that indicates whether the window should be in full-screen
        //     or normal mode.
        [DispId(407)]
        bool FullScreen { get; set; }


        // Summary:
        //     Loads a resource identified by a URL.
        //
        // Parameters:
        //   URL:
        //     Type: VARIANT*
        //
        //     A pointer to a VARIANT containing the URL. If you require special security,
        //     use the Parse Display Name method to obtain an IMoniker Interface pointer
        //     that you can pass as the URL.
        //
        //   Flags:
        //     Type: VARIANT*Optional.
        //
        //     (Long) Specifies whether to keep a cached result. This parameter can be one
        //     of the values from the BrowserNavConstants enumeration. The default value
        //     is navNoReadFromCache|navNoWriteToCache.
        //
        //   TargetFrameName:
        //     Type: VARIANT*Optional.
        //
        //     A pointer to a VARIANT containing a string value that specifies the name
        //     of the frame in which to display the resource, or one of the constants listed
        //     in the Remarks section. The default value is an empty string.
        //
        //   PostData:
        //     Type: VARIANT*Optional.
        //
        //     A value that contains data to send to the server. The value can be an array
        //     of VT_UI1 bytes. If PostData contains data, the POST data must be preceded
        //     by headers. To send POST data without specifying custom headers, specify
        //     "Content-Type:\r\n\r\n". The default value is 0 (a null VARIANT), which indicates
        //     that there is no POST data. Wrap the array in a VARIANT of type VT_UI1. A
        //     null value indicates that there is no POST data. If null, specify NULL instead
        //     of VT_EMPTY.
        //
        //   Headers:
        //     Type: VARIANT*Optional.
        //
        //     A pointer to a VARIANT, with the VT_BSTR type, that contains the additional
        //     HTTP headers to send to the server. Specify null or empty strings to indicate
        //     no additional headers.
        [DispId(500)]
        void Navigate2([In] ref object URL, [In, Optional] ref object Flags, [In, Optional] ref object TargetFrameName, [In, Optional] ref object PostData, [In, Optional] ref object Headers);

        // Parameters:
        //   cmdID:
        //     Type: OLECMDID [in]
        //
        //     Command or menu identifier used to get status information. Can be one of the
        //     values from the OLECMDID enumeration.
        //
        // Summary:
        //     Determines whether a specific OLE command is supported.
        [DispId(501)]
        OLECMDF QueryStatusWB([In] OLECMDID cmdID);


        // Parameters:
        //   cmdID:
        //     Type: OLECMDID [in]
        //
        //     Command identifier of the browser operation to execute. Can be one of the
        //     values from the OLECMDID enumeration.
        //
        //   cmdexecopt:
        //     Type: OLECMDEXECOPT [in]
        //
        //     Specifies how the object should execute the command. Can be one of the values
        //     from the OLECMDEXECOPT enumeration.
        //
        //   pvaIn:
        //     Type: VARIANT*Optional [in]
        //
        //     Values of the OLECMDEXECOPT enumeration to be copied from.
        //
        //   pvaOut:
        //     Type: VARIANT*Optional [in, out]
        //
        //     Values of the OLECMDEXECOPT enumeration to be copied to. This second parameter
        //     is combined with the first by a logical OR.
        //
        // Summary:
        //     Executes the specified command.
        [DispId(502)]
        void ExecWB([In] OLECMDID cmdID, [In] OLECMDEXECOPT cmdexecopt, [In, Optional] ref object pvaIn, [In, Optional, Out] ref object pvaOut);

        // Parameters:
        //   pvaClsid:
        //     Type: VARIANT*
        //
        //     The CLSID or IID of the browser bar or band to show. The right half of the
        //     VARIANT contains a BSTR value that specifies the CLSID or IID.
        //
        //   pvarShow:
        //     Type: VARIANT*Optional
        //
        //     A VARIANT that contains the following: VT_EMPTY or 0-shows the bar; VT_I4
        //     or something nonzero-hides the bar. This parameter defaults to show.
        //
        //   pvarSize:
        //     Type: VARIANT*Optional
        //
        //     A VARIANT that suggests the size of the bar. This can be VT_EMPTY or NULL
        ////     to indicate that the IE should use its default UI. The Microsoft® Internet
        //     Explorer Search Assistant passes 0 to indicate that the search bar should
        //     open with the same width or height it had before it was closed. Set pvarShow
        //     to something nonzero to cause the bar to hide or close.
        //
        // Summary:
        //     Opens or hides Explorer bars, such as the search Assistant or Favorites list.
        [DispId(503)]
        void ShowBrowserBar([In] ref object pvaClsid, [In, Optional] ref object pvarShow, [In, Optional] ref object pvarSize);

        // Summary:
        //     Indicates the readiness state of a control.
        [DispId(-525)]
        READYSTATE ReadyState { get; }

        // Summary:
        //     The bOffline property specifies whether the WebBrowser control hosted in
        //     the browser is performing operations "offline."
        [DispId(550)]
        bool Offline { get; set; }

        // Summary:
        //     The bSilent property prevents or allows a container to display "OLE interface"
        //     dialogs, such as scripted message boxes or client certificate requests.
        [DispId(551)]
        bool Silent { get; set; }


        // Summary:
        //     Determines whether a site is registered as a browser application.
        [DispId(552)]
        bool RegisterAsBrowser { get; set; }

        // Summary:
        //     Determines whether a site is registered as a drop target, so it can receive
        //     shell file system drag-and-drop events.
        [DispId(553)]
        bool RegisterAsDropTarget { get; set; }

        // Summary:
        //     Gets or sets a value that indicates whether "theater mode" is on or off.
        [DispId(554)]
        bool TheaterMode { get; set; }

        // Summary:
        //     Gets or sets whether the Address Bar is shown in Microsoft® Internet Explorer.
        [DispId(555)]
        bool AddressBar { get; set; }

        // Summary:
        //     Gets or sets whether users can adjust the size of the Desktop toolbar. Read/write
        //     Boolean.
        [DispId(556)]
        bool Resizable { get; set; }
    }
    #endregion IWebBrowser2 interface

    #region WebBrowserEvents interface
    /// <summary>
    /// Describes the events raised by the web browser control.
    /// </summary>
    [ComImport]
    [Guid("eab22ac2-30c1-11cf-a7eb-0000c05bae0b")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWebBrowserEvents
    {
        // Summary:
        //     Occurs before navigation to a URL begins in the browser.
        //
        // Parameters:
        //   URL:
        //     Type: BSTR
        //
        //     The URL of the document being navigated to and whether it is within the frame. This
        //     parameter is not null and is not empty.
        //
        //   Flags:
        //     Type: long
        //
        //     A combination of the BrowserNavConstants enumeration values as a bitmask:
        //     0x0, 0x1, 0x2, 0x4, 0x8, and 0x10. Unused.
        //
        //   TargetFrameName:
        //     Type: BSTR
        //
        //     The name of the frame in the navigation. Can name a friendly name of the frame,
        //     or can name a default frame such as the following: _top, _blank, _parent, or
        //     _search.
        //
        //   PostData:
        //     Type: VARIANT*
        //
        //     An array of bytes containing any HTTP POST being sent to the server with the
        //     request.
        //
        //   Headers:
        //     Type: BSTR
        //
        //     The HTTP Headers being sent to the server with the navigation.
        //
        //   Cancel:
        //     Type: VARIANT_BOOL*
        //
        //     To cause this navigation and the navigation that triggered the event to be aborted,
        //     set to TRUE; to allow the navigation to proceed normally, leave as is.
        //
        // Summary:
        //     Occurs before navigation to a URL begins in the browser.
        [DispId(100)]
        void BeforeNavigate(string URL, int Flags, string TargetFrameName, ref object PostData, string Headers, ref bool Cancel);

        // Parameters:
        //   URL:
        //     Type: BSTR
        //
        //     The URL of the document being navigated to and whether it is within the frame. This
        //     parameter is not null and is not empty.
        //
        // Summary:
        //     Occurs after the browser has successfully navigated to the given URL.
        [DispId(101)]
        void NavigateComplete(string URL);

        // Parameters:
        //   Text:
        //     Type: BSTR
        //
        //     The new text of the status bar.
        //
        // Summary:
        //     Updates the status bar for the browser window.
        [DispId(102)]
        void StatusTextChange(string Text);


        // Parameters:
        //   Progress:
        //     Type: long
        //
        //     An integer that specifies the amount of the download that has completed. Display
        //     progress is calculated as Progress/ProgressMax.
        //
        //   ProgressMax:
        //     Type: long
        //
        //     This parameter is set to -1 when the download is complete.
        //
        // Summary:
        //     This event is fired when the download progress is updated.
        [DispId(108)]
        void ProgressChange(int Progress, int ProgressMax);

        // Summary:
        //     Occurs when the browser has finished downloading a file.
        [DispId(104)]
        void DownloadComplete();


        // Parameters:
        //   Command:
        //     Type: long
        //
        //     One of the values of the CommandStateChangeConstants enumeration, which specifies
        //     the command that has changed and whether it has been enabled or disabled.
        //
        //   Enable:
        //     Type: VARIANT_BOOL
        //
        //     TRUE if the command has been enabled or FALSE if the command has been disabled.
        //
        // Summary:
        //     Fired when enabled state of Command Bar buttons such as Back or Forward change.
        [DispId(105)]
        void CommandStateChange(int Command, bool Enable);

        // Summary:
        //     Occurs when a file download begins.
        [DispId(106)]
        void DownloadBegin();


        // Parameters:
        //   URL:
        //     Type: BSTR
        //
        //     The URL of the document being opened. This URL is usually passed to the Open
        //     method of the new instance of the Microsoft® Internet Explorer application.
        //
        //   Flags:
        //     Type: long
        //
        //     A combination of the BrowserNavConstants enumeration values as a bitmask:
        //     0x0, 0x1, 0x2, 0x4, 0x8, and 0x10. Unused.
        //
        //   TargetFrameName:
        //     Type: BSTR
        //
        //     The name of the frame in the navigation.
        //
        //   PostData:
        //     Type: VARIANT*
        //
        //     Similar to the PostData parameter of the Open method, this parameter is used
        //     to complete a URL encoded POST request. For single-part HTMLform submissions,
        //     this parameter is the contents of the submission followed by a line feed character.
        //     Multi-part submissions have a special handling and are overloaded to provide
        //     greater information. For multi-part submissions, this parameter is in the
        //     form "post data:{URL-encoded contents}:{Boundary bytes}", where the ':' represents
        //     a line feed character. Post data is prefixed with "post data:" and ends with
        //     a line feed character. The URL-encoded contents are followed by a line feed
        //     character, and the boundary bytes represent the boundary of the multi-part
        //     block. An application can process this type of URL, using the boundary string
        //     as a delimiter, and can repost the data to a new URL as necessary. When the
        //     boundary information is not present, the post data is a simple URL-encoded
        //     form submission and can be passed to the Open function without any additional
        //     processing.
        //
        //   Headers:
        //     Type: BSTR
        //
        //     The HTTP Headers being sent to the server with the navigation.
        //
        //   Processed:
        //     Type: VARIANT_BOOL*
        //
        //     To cancel this navigation and the navigation that triggered the event, the
        //     host application should start a new instance of Microsoft® Internet Explorer
        //     using the URL, frame name, and other navigation information given and then
        //     return TRUE. To allow navigation to continue normally, the application should
        //     return FALSE or not change this value.
        //
        // Summary:
        //     Occurs when a new window is to be created.
        [DispId(107)]
        void NewWindow(string URL, int Flags, string TargetFrameName, ref object PostData, string Headers, ref bool Processed);


        // Parameters:
        //   Text:
        //     Type: BSTR
        //
        //     String containing the title of the document.
        //
        // Summary:
        //     The title property has changed.
        [DispId(113)]
        void TitleChange(string Text);

        // Parameters:
        //   URL:
        //     Type: BSTR
        //
        //     The URL of the document being navigated to and whether it is within the frame.
        //
        //   Flags:
        //     Type: long
        //
        //     A combination of the BrowserNavConstants enumeration values as a bitmask:
        //     0x0, 0x1, 0x2, 0x4, 0x8, and 0x10. Unused.
        //
        //   TargetFrameName:
        //     Type: BSTR
        //
        //     The name of the frame in which the resource is to be displayed. This string
        //     can be a name a user has chosen for a frame, or one of four names beginning
        //     with the underscore (_) character.
        //
        //   PostData:
        //     Type: VARIANT*
        //
        //     An array of bytes containing any HTTP POST being sent to the server with the
        //     request.
        //
        //   Headers:
        //     Type: BSTR
        //
        //     The HTTP Headers being sent to the server with the navigation.
        //
        //   Cancel:
        //     Type: VARIANT_BOOL*
        //
        //     To cause this navigation and the navigation that triggered the event to be aborted,
        //     set to TRUE; to allow the navigation to proceed normally, leave as is.
        //
        // Summary:
        //     Occurs before navigation occurs in a frameset.
        [DispId(200)]
        void FrameBeforeNavigate(string URL, int Flags, string TargetFrameName, ref object PostData, string Headers, ref bool Cancel);

        // Parameters:
        //   URL:
        //     Type: VARIANT*
        //
        //     The URL, including post query data, being navigated to.
        //
        // Summary:
        //     Occurs when a frame in a frameset has successfully navigated to a URL.
        [DispId(201)]
        void FrameNavigateComplete(string URL);

        // Parameters:
        //   URL:
        //     [in] Type: BSTR
        //
        //     The URL of the document being opened. This URL is usually passed to the Open
        //     method of the new instance of the Microsoft® Internet Explorer application.
        //
        //   Flags:
        //     [in] Type: long
        //
        //     A combination of the BrowserNavConstants enumeration values as a bitmask:
        //     0x0, 0x1, 0x2, 0x4, 0x8, and 0x10. Unused.
        //
        //   TargetFrameName:
        //     [in] Type: BSTR
        //
        //     The name of the frame in the navigation.
        //
        //   PostData:
        //     [in] Type: VARIANT*
        //
        //     Similarto the PostData parameter of the Open method, this parameter is used
        //     to complete a URL encoded POST request. For single-part HTML form submissions,
        //     this parameter is the contents of the submission followed by a line feed character.
        //     Multi-part submissions have a special handling and are overloaded to provide
        //     greater information. For multi-part submissions, this parameter is in the
        //     form "post data:{URL-encoded contents}:{Boundary bytes}", where the ':' represents
        //     a line feed character. Post data is prefixed with "post data:" and ends with
        //     a line feed character. The URL-encoded contents are followed by a line feed
        //     character, andthe boundary bytes represent the boundary of the multi-part
        //     block. An application can process this type of URL, using the boundary string
        //     as a delimiter, and can repost the data to a new URL as necessary. When the
        //     boundary information is not present, the post data is a simple URL-encoded
        //     form submission and can be passed to the Open function without any additional
        //     processing.
        //
        //   Headers:
        //     [in] Type: BSTR
        //
        //     The HTTP Headers being sent to the server with the navigation.
        //
        //   Processed:
        //     [in, out] Type: VARIANT_BOOL*
        //
        //     To cancel this navigation and the navigation that triggered the event, the
        //     host application should start a new instance of Microsoft® Internet Explorer
        //     using the URL, frame name, and other navigation information given and then
        //     return TRUE. To allow navigation to continue normally, the application should
        //     return FALSE or not change this value.
        //
        // Summary:
        //     Occurs when a frame in a frameset must open a new window, for example, when
        //     the frame has an HTML tag hyperlink with its target attribute set to "_blank"
        //     or Hypertext Transfer Protocol (HTTP) header instructing a new window to be
        //     created.
        [DispId(204)]
        void FrameNewWindow(string URL, int Flags, string TargetFrameName, [In] ref object PostData, string Headers, ref bool Processed);

        // Parameters:
        //   Cancel:
        //     Type: VARIANT_BOOL*
        //
        //     If the server is running in SDI mode, set Cancel to TRUE to prevent it from
        //     closing.
        //
        // Summary:
        //     Occurs when the Microsoft® Internet Explorer application is quitting. As a
        //     result, this event also indicates that the WebBrowser control object is about
        //     to quit.
        [DispId(103)]
        void Quit(ref bool Cancel);

        // Summary:
        //     Occurs when the size or position of a WebBrowser control window has been changed.
        [DispId(109)]
        void WindowMove();

        // Summary:
        //     Occurs when the Microsoft® Internet Explorer window is resized, including
        //     when it is maximized or restored. If Browser.Width and Height are both 0
        //     on the initial WindowResize event it is a result of a window being opened
        //     with width and height parameters.
        [DispId(110)]
        void WindowResize();

        // Summary:
        //     Occurs when the Microsoft® Internet Explorer window is activated by the user.
        [DispId(111)]
        void WindowActivate();

        // Parameters:
        //   Property:
        //     Type: BSTR
        //
        //     If the property value is -2147483648, the control's complete set of properties
        //     has changed. Otherwise, Property indicates the name of the changed property
        //     value. Supported property names are: Busy, FullScreen, Height, Left, LocationName,
        //     LocationURL, Offline, Resizable, Silent, Top, Visible, and Width. The PROPERTYBAG
        //     interface is supported for string properties.
        //
        // Summary:
        //     Occurs when a property for the WebBrowser control has changed.
        [DispId(112)]
        void PropertyChange(string Property);
    }
    #endregion
}
