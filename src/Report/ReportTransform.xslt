<?xml version="1.0" encoding="utf-8"?>
<!-- The neutral report: the system name, then every element of the configuration as the
     preprocessor prepared it, nested, with its attributes. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" indent="yes" />

  <xsl:template match="/">
    <html>
      <head>
        <title>Safety configuration report</title>
      </head>
      <body>
        <h1>Safety configuration report</h1>
        <p>System name: <xsl:value-of select="//*[local-name() = 'ConfigurationSeal']/@systemName" /></p>
        <xsl:apply-templates select="*" />
      </body>
    </html>
  </xsl:template>

  <xsl:template match="*">
    <div style="margin-left: 2em">
      <b><xsl:value-of select="local-name()" /></b>
      <xsl:for-each select="@*">
        <xsl:value-of select="concat(' ', local-name(), '=&quot;', ., '&quot;')" />
      </xsl:for-each>
      <xsl:if test="local-name() = 'SafeZone'">
        <img src="Images/{ancestor::*[local-name() = 'DriveModuleConfiguration']/@driveModuleId}/{@name}.svg" />
      </xsl:if>
      <xsl:apply-templates select="*" />
    </div>
  </xsl:template>
</xsl:stylesheet>
