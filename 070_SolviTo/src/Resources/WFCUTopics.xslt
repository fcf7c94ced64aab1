<?xml version="1.0" encoding="utf-8"?>
<!-- Groups the changes into topics (programs, ports, ICMP commands) with their titles, and keeps the
     notes on questionable input. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
                xmlns:w="urn://www.factorytalk.net/schema/2004/WFCU"
                xmlns:faq="urn://www.factorytalk.net/schema/2004/WFCU/Results">
  <xsl:param name="topicProcesses" select="'Process Exceptions'" />
  <xsl:param name="topicPorts" select="'Port Exceptions'" />
  <xsl:param name="topicICMPCommands" select="'ICMP Commands'" />
  <xsl:template match="/">
    <Topics>
      <xsl:if test="//w:ProcessException">
        <Topic title="{$topicProcesses}">
          <xsl:for-each select="//w:ProcessException">
            <Item product="{@product}" name="{w:DisplayName}" setting="{@pathName}" />
          </xsl:for-each>
        </Topic>
      </xsl:if>
      <xsl:if test="//w:PortException">
        <Topic title="{$topicPorts}">
          <xsl:for-each select="//w:PortException">
            <Item product="{@product}" name="{@id}" setting="{@portNumber} {@portType}" />
          </xsl:for-each>
        </Topic>
      </xsl:if>
      <xsl:if test="//w:ICMPException">
        <Topic title="{$topicICMPCommands}">
          <xsl:for-each select="//w:ICMPException">
            <Item product="{@product}" name="{w:DisplayName}" setting="{@command}" />
          </xsl:for-each>
        </Topic>
      </xsl:if>
      <xsl:for-each select="//faq:Question">
        <Note title="{text()}"><xsl:copy-of select="faq:Answer/node()" /></Note>
      </xsl:for-each>
    </Topics>
  </xsl:template>
</xsl:stylesheet>
